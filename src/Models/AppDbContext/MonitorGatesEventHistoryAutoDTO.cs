/*
 * Carries the eight properties of MonitorGatesEventHistory and converts between the two through
 * implicit operators. Each conversion allocates a new object and copies every value, and null
 * input gives null output. No value is derived or checked on the way through.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorGatesEventHistoryAutoDTO
    {
        public System.Guid IdKey { get; set; }

        public long Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.DateTime DateValue { get; set; }

        public System.Guid GateId { get; set; }

        public int EventId { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Non-nullable on both sides, so a DTO whose Count was never set converts with Count 0.
        /// </summary>
        public int Count { get; set; }


        /// <summary>
        /// Null in returns null. Otherwise it returns a new DTO whose eight values equal the
        /// entity's at the moment of conversion.
        /// </summary>
        public static implicit operator MonitorGatesEventHistoryAutoDTO(MonitorGatesEventHistory entity)
        {
            if (entity == null)
                return null;

            return new MonitorGatesEventHistoryAutoDTO()
            {
                IdKey = entity.IdKey,
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateValue = entity.DateValue,
                GateId = entity.GateId,
                EventId = entity.EventId,
                Comment = entity.Comment,
                Count = entity.Count
            };
        }

        /// <summary>
        /// Comment is copied as given, so a null comment stays null rather than becoming an empty
        /// string.
        /// </summary>
        public static implicit operator MonitorGatesEventHistory(MonitorGatesEventHistoryAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorGatesEventHistory()
            {
                IdKey = entity.IdKey,
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateValue = entity.DateValue,
                GateId = entity.GateId,
                EventId = entity.EventId,
                Comment = entity.Comment,
                Count = entity.Count
            };
        }
    }
}
