/*
 * Mirrors MonitorOwner's eight scalar properties, with implicit operators in both directions that
 * return null for null and a new object otherwise. MonitorLibraries is not represented, so an
 * owner's libraries never pass through this DTO.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorOwnerAutoDTO
    {
        public System.Guid Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string NameOriginal { get; set; }

        public int? BpOwnerId { get; set; }

        /// <summary>
        /// int? to match MonitorOwner, so a missing Version stays null here. MonitorOwnersSnapshot
        /// declares Version as int.
        /// </summary>
        public int? Version { get; set; }

        public int? FirmId { get; set; }

        public string Comment { get; set; }


        /// <summary>
        /// A null owner gives a null DTO. Otherwise the DTO is a separate object with the owner's
        /// scalar values.
        /// </summary>
        public static implicit operator MonitorOwnerAutoDTO(MonitorOwner entity)
        {
            if (entity == null)
                return null;

            return new MonitorOwnerAutoDTO()
            {
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateCreated = entity.DateCreated,
                NameOriginal = entity.NameOriginal,
                BpOwnerId = entity.BpOwnerId,
                Version = entity.Version,
                FirmId = entity.FirmId,
                Comment = entity.Comment
            };
        }

        /// <summary>
        /// The rebuilt owner's MonitorLibraries comes from MonitorOwner's initializer and starts
        /// empty, whatever the original owner held.
        /// </summary>
        public static implicit operator MonitorOwner(MonitorOwnerAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorOwner()
            {
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateCreated = entity.DateCreated,
                NameOriginal = entity.NameOriginal,
                BpOwnerId = entity.BpOwnerId,
                Version = entity.Version,
                FirmId = entity.FirmId,
                Comment = entity.Comment
            };
        }
    }
}
