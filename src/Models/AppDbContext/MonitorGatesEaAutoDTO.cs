/*
 * Carries MonitorGatesEa's six properties and converts to and from it implicitly, so the two types
 * can be used interchangeably in assignments. Each direction returns null for null and a newly
 * built object otherwise.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorGatesEaAutoDTO
    {
        /// <summary>
        /// IdKey and Id are copied as separate values. The DTO neither generates nor checks either,
        /// so whatever the caller sets is what the entity receives.
        /// </summary>
        public System.Guid IdKey { get; set; }

        public long Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.Guid GateId { get; set; }

        public System.DateTime DateValue { get; set; }

        public string Uid { get; set; }


        /// <summary>
        /// Returns null rather than throwing on a null entity.
        /// </summary>
        public static implicit operator MonitorGatesEaAutoDTO(MonitorGatesEa entity)
        {
            if (entity == null)
                return null;

            return new MonitorGatesEaAutoDTO()
            {
                IdKey = entity.IdKey,
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                Uid = entity.Uid
            };
        }

        /// <summary>
        /// Uid and every other value are copied as given, with null strings staying null.
        /// </summary>
        public static implicit operator MonitorGatesEa(MonitorGatesEaAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorGatesEa()
            {
                IdKey = entity.IdKey,
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                Uid = entity.Uid
            };
        }
    }
}
