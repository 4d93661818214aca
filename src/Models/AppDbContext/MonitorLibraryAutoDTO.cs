/*
 * Holds MonitorLibrary's thirteen scalar properties and converts to and from it through implicit
 * operators. Each direction returns null for null input and a newly built object otherwise. The
 * Owner reference has no counterpart here, so the relationship travels only as OwnerId, and
 * nothing checks that OwnerId matches any owner.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorLibraryAutoDTO
    {
        public System.Guid Id { get; set; }

        /// <summary>
        /// Copied as a plain value. The Owner reference has no counterpart here, so callers needing
        /// it must resolve it from this id.
        /// </summary>
        public System.Guid OwnerId { get; set; }

        public System.DateTime DateCreated { get; set; }

        public int? BpUnitId { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Manager { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// int? to match MonitorLibrary, so a missing count stays null through both conversions.
        /// MonitorLibrariesSnapshotAutoDTO would need a value chosen for it.
        /// </summary>
        public int? TagServiceCount { get; set; }

        public string TagServiceCountHash { get; set; }

        public int? FirmId { get; set; }

        public string Comment { get; set; }


        /// <summary>
        /// Null gives null. Otherwise every scalar, including the nullable BpUnitId,
        /// TagServiceCount and FirmId, is copied into a new DTO.
        /// </summary>
        public static implicit operator MonitorLibraryAutoDTO(MonitorLibrary entity)
        {
            if (entity == null)
                return null;

            return new MonitorLibraryAutoDTO()
            {
                Id = entity.Id,
                OwnerId = entity.OwnerId,
                DateCreated = entity.DateCreated,
                BpUnitId = entity.BpUnitId,
                Name = entity.Name,
                FullName = entity.FullName,
                Manager = entity.Manager,
                Phone = entity.Phone,
                Address = entity.Address,
                TagServiceCount = entity.TagServiceCount,
                TagServiceCountHash = entity.TagServiceCountHash,
                FirmId = entity.FirmId,
                Comment = entity.Comment
            };
        }

        /// <summary>
        /// The rebuilt library has Owner null even when OwnerId is set, because the DTO carries
        /// only the id.
        /// </summary>
        public static implicit operator MonitorLibrary(MonitorLibraryAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorLibrary()
            {
                Id = entity.Id,
                OwnerId = entity.OwnerId,
                DateCreated = entity.DateCreated,
                BpUnitId = entity.BpUnitId,
                Name = entity.Name,
                FullName = entity.FullName,
                Manager = entity.Manager,
                Phone = entity.Phone,
                Address = entity.Address,
                TagServiceCount = entity.TagServiceCount,
                TagServiceCountHash = entity.TagServiceCountHash,
                FirmId = entity.FirmId,
                Comment = entity.Comment
            };
        }
    }
}
