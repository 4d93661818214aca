/*
 * Mirrors MonitorServicesSnapshot's five properties and converts to and from it implicitly. Each
 * conversion returns null for null and a new object otherwise, and copies every value without
 * deriving or checking any.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorServicesSnapshotAutoDTO
    {
        public System.Guid Id { get; set; }

        /// <summary>
        /// An int stored beside the Guid Id. Both are copied independently, and nothing here
        /// relates one to the other.
        /// </summary>
        public int IdLocal { get; set; }

        public System.Guid InternalGuid { get; set; }

        public int TypeId { get; set; }

        public string Version { get; set; }


        /// <summary>
        /// A null snapshot gives a null DTO, so callers still need a null check after converting.
        /// </summary>
        public static implicit operator MonitorServicesSnapshotAutoDTO(MonitorServicesSnapshot entity)
        {
            if (entity == null)
                return null;

            return new MonitorServicesSnapshotAutoDTO()
            {
                Id = entity.Id,
                IdLocal = entity.IdLocal,
                InternalGuid = entity.InternalGuid,
                TypeId = entity.TypeId,
                Version = entity.Version
            };
        }

        /// <summary>
        /// For example, a DTO with IdLocal 4 and TypeId 1 becomes a new snapshot with IdLocal 4 and
        /// TypeId 1; Version is copied as given, null included.
        /// </summary>
        public static implicit operator MonitorServicesSnapshot(MonitorServicesSnapshotAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorServicesSnapshot()
            {
                Id = entity.Id,
                IdLocal = entity.IdLocal,
                InternalGuid = entity.InternalGuid,
                TypeId = entity.TypeId,
                Version = entity.Version
            };
        }
    }
}
