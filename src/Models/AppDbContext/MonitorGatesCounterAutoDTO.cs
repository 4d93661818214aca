/*
 * Mirrors the seven properties MonitorGatesCounter exposes here and converts between the two types
 * through implicit operators. Each direction maps null to null and otherwise builds a fresh object
 * with every value copied.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorGatesCounterAutoDTO
    {
        public System.Guid IdKey { get; set; }

        public System.Guid InternalGuid { get; set; }

        public long Id { get; set; }

        public System.Guid GateId { get; set; }

        public System.DateTime DateValue { get; set; }

        /// <summary>
        /// ValueIn and ValueOut are int? on both sides, so a missing reading passes through both
        /// conversions as null, never as 0.
        /// </summary>
        public int? ValueIn { get; set; }

        public int? ValueOut { get; set; }


        /// <summary>
        /// A null counter gives a null DTO. Otherwise the DTO is a separate object holding the
        /// counter's values at the moment of conversion.
        /// </summary>
        public static implicit operator MonitorGatesCounterAutoDTO(MonitorGatesCounter entity)
        {
            if (entity == null)
                return null;

            return new MonitorGatesCounterAutoDTO()
            {
                IdKey = entity.IdKey,
                InternalGuid = entity.InternalGuid,
                Id = entity.Id,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                ValueIn = entity.ValueIn,
                ValueOut = entity.ValueOut
            };
        }

        /// <summary>
        /// For instance, a DTO with ValueIn 12 and ValueOut null becomes a counter with ValueIn 12
        /// and ValueOut null; the other five values are copied the same way.
        /// </summary>
        public static implicit operator MonitorGatesCounter(MonitorGatesCounterAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorGatesCounter()
            {
                IdKey = entity.IdKey,
                InternalGuid = entity.InternalGuid,
                Id = entity.Id,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                ValueIn = entity.ValueIn,
                ValueOut = entity.ValueOut
            };
        }
    }
}
