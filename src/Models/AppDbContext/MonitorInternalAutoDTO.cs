/*
 * Mirrors MonitorInternal's eight properties and converts between the two through implicit
 * operators. Each call returns null for null input and otherwise a freshly built object with every
 * value copied. The two objects share no state afterwards, so a change made to one after
 * conversion does not show in the other.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorInternalAutoDTO
    {
        public System.Guid Guid { get; set; }

        public string CustomName { get; set; }

        public int? FirmId { get; set; }

        public System.DateTime DateCreated { get; set; }

        public System.DateTime? PaymentDate { get; set; }

        /// <summary>
        /// PaymentDate and PaymentDemoMode are nullable on both sides, so a missing value stays
        /// null in either direction.
        /// </summary>
        public int? PaymentDemoMode { get; set; }

        public string Ip { get; set; }

        public string Comment { get; set; }


        /// <summary>
        /// Also copies CustomName and FirmId, the two values MonitorInternalsSnapshot has no field
        /// for.
        /// </summary>
        public static implicit operator MonitorInternalAutoDTO(MonitorInternal entity)
        {
            if (entity == null)
                return null;

            return new MonitorInternalAutoDTO()
            {
                Guid = entity.Guid,
                CustomName = entity.CustomName,
                FirmId = entity.FirmId,
                DateCreated = entity.DateCreated,
                PaymentDate = entity.PaymentDate,
                PaymentDemoMode = entity.PaymentDemoMode,
                Ip = entity.Ip,
                Comment = entity.Comment
            };
        }

        /// <summary>
        /// Null maps to null. Otherwise it returns a new entity, so changing the DTO afterwards
        /// does not alter it.
        /// </summary>
        public static implicit operator MonitorInternal(MonitorInternalAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorInternal()
            {
                Guid = entity.Guid,
                CustomName = entity.CustomName,
                FirmId = entity.FirmId,
                DateCreated = entity.DateCreated,
                PaymentDate = entity.PaymentDate,
                PaymentDemoMode = entity.PaymentDemoMode,
                Ip = entity.Ip,
                Comment = entity.Comment
            };
        }
    }
}
