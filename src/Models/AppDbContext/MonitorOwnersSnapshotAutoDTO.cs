/*
 * Carries MonitorOwnersSnapshot's five properties and converts to and from it through implicit
 * operators. Each direction returns null for null and otherwise allocates a new object with every
 * value copied.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorOwnersSnapshotAutoDTO
    {
        public System.Guid Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// A non-nullable int to match the snapshot, so a DTO whose Version was never set converts
        /// with Version 0.
        /// </summary>
        public int Version { get; set; }


        public static implicit operator MonitorOwnersSnapshotAutoDTO(MonitorOwnersSnapshot entity)
        {
            if (entity == null)
                return null;

            return new MonitorOwnersSnapshotAutoDTO()
            {
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                Version = entity.Version
            };
        }

        /// <summary>
        /// Null maps to null. Otherwise the returned snapshot is separate, so later changes to the
        /// DTO do not reach it.
        /// </summary>
        public static implicit operator MonitorOwnersSnapshot(MonitorOwnersSnapshotAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorOwnersSnapshot()
            {
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                Version = entity.Version
            };
        }
    }
}
