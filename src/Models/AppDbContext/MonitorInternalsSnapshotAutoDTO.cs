/*
 * Carries the six properties of MonitorInternalsSnapshot, with implicit operators that copy them
 * both ways. There is no CustomName or FirmId, matching the snapshot class. Each direction returns
 * null for null and a newly allocated object otherwise.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorInternalsSnapshotAutoDTO
    {
        public System.Guid Guid { get; set; }

        public System.DateTime DateCreated { get; set; }

        public System.DateTime? PaymentDate { get; set; }

        public int? PaymentDemoMode { get; set; }

        public string Ip { get; set; }

        public string Comment { get; set; }


        /// <summary>
        /// A null snapshot gives a null DTO. Otherwise all six values, nullable ones included, are
        /// copied as they are.
        /// </summary>
        public static implicit operator MonitorInternalsSnapshotAutoDTO(MonitorInternalsSnapshot entity)
        {
            if (entity == null)
                return null;

            return new MonitorInternalsSnapshotAutoDTO()
            {
                Guid = entity.Guid,
                DateCreated = entity.DateCreated,
                PaymentDate = entity.PaymentDate,
                PaymentDemoMode = entity.PaymentDemoMode,
                Ip = entity.Ip,
                Comment = entity.Comment
            };
        }

        /// <summary>
        /// Converting back yields a new snapshot, so adjusting the returned object does not touch
        /// the DTO it came from.
        /// </summary>
        public static implicit operator MonitorInternalsSnapshot(MonitorInternalsSnapshotAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorInternalsSnapshot()
            {
                Guid = entity.Guid,
                DateCreated = entity.DateCreated,
                PaymentDate = entity.PaymentDate,
                PaymentDemoMode = entity.PaymentDemoMode,
                Ip = entity.Ip,
                Comment = entity.Comment
            };
        }
    }
}
