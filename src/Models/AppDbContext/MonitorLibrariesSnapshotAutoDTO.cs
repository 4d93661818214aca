/*
 * Mirrors MonitorLibrariesSnapshot's eleven properties and converts to and from it through
 * implicit operators. Its types match that snapshot, so Id is an int and TagServiceCount is
 * non-nullable, unlike the MonitorLibrary classes. Both operators return null for null and
 * otherwise build a new object with every value copied.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorLibrariesSnapshotAutoDTO
    {
        /// <summary>
        /// An int here, to match MonitorLibrariesSnapshot. MonitorLibraryAutoDTO uses a Guid Id, so
        /// values cannot move between the two DTOs without a conversion step.
        /// </summary>
        public int Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.Guid Guid { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Manager { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public System.DateTime DateCreated { get; set; }

        /// <summary>
        /// Non-nullable, so a DTO whose count was never set converts with TagServiceCount 0.
        /// TagServiceCountHash is copied beside it without being computed or compared here.
        /// </summary>
        public int TagServiceCount { get; set; }

        public string TagServiceCountHash { get; set; }


        /// <summary>
        /// A null snapshot returns null. Any other returns a separate DTO holding the snapshot's
        /// values at conversion time.
        /// </summary>
        public static implicit operator MonitorLibrariesSnapshotAutoDTO(MonitorLibrariesSnapshot entity)
        {
            if (entity == null)
                return null;

            return new MonitorLibrariesSnapshotAutoDTO()
            {
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                Guid = entity.Guid,
                Name = entity.Name,
                FullName = entity.FullName,
                Manager = entity.Manager,
                Phone = entity.Phone,
                Address = entity.Address,
                DateCreated = entity.DateCreated,
                TagServiceCount = entity.TagServiceCount,
                TagServiceCountHash = entity.TagServiceCountHash
            };
        }

        /// <summary>
        /// For example, a DTO with Id 5 and TagServiceCount 3 gives a new snapshot with Id 5 and
        /// TagServiceCount 3; the Guid, InternalGuid and text fields pass through unchanged.
        /// </summary>
        public static implicit operator MonitorLibrariesSnapshot(MonitorLibrariesSnapshotAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorLibrariesSnapshot()
            {
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                Guid = entity.Guid,
                Name = entity.Name,
                FullName = entity.FullName,
                Manager = entity.Manager,
                Phone = entity.Phone,
                Address = entity.Address,
                DateCreated = entity.DateCreated,
                TagServiceCount = entity.TagServiceCount,
                TagServiceCountHash = entity.TagServiceCountHash
            };
        }
    }
}
