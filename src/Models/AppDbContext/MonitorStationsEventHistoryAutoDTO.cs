/*
 * Carries the ten properties of MonitorStationsEventHistory and converts to and from it through
 * implicit operators. Both operators return null for null input and otherwise build a fresh
 * object, copying each value unchanged. Count and PairId keep their nullability, so unlike gate
 * event history, a missing count arrives as null rather than 0.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorStationsEventHistoryAutoDTO
    {
        public long Id { get; set; }

        public System.Guid IdKey { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.Guid StationId { get; set; }

        public System.DateTime DateEvent { get; set; }

        public int EventId { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Count and PairId are int? on both sides, so absent values stay null in both directions.
        /// </summary>
        public int? Count { get; set; }

        public string UserCode { get; set; }

        public int? PairId { get; set; }


        /// <summary>
        /// Null gives null. Otherwise the DTO holds the entity's ten values at the moment of
        /// conversion and is separate from it afterwards.
        /// </summary>
        public static implicit operator MonitorStationsEventHistoryAutoDTO(MonitorStationsEventHistory entity)
        {
            if (entity == null)
                return null;

            return new MonitorStationsEventHistoryAutoDTO()
            {
                Id = entity.Id,
                IdKey = entity.IdKey,
                InternalGuid = entity.InternalGuid,
                StationId = entity.StationId,
                DateEvent = entity.DateEvent,
                EventId = entity.EventId,
                Message = entity.Message,
                Count = entity.Count,
                UserCode = entity.UserCode,
                PairId = entity.PairId
            };
        }

        /// <summary>
        /// For example, a DTO with EventId 7, Count null and PairId 2 becomes a new entity with
        /// EventId 7, Count null and PairId 2; Message and UserCode are copied as given, null
        /// included.
        /// </summary>
        public static implicit operator MonitorStationsEventHistory(MonitorStationsEventHistoryAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorStationsEventHistory()
            {
                Id = entity.Id,
                IdKey = entity.IdKey,
                InternalGuid = entity.InternalGuid,
                StationId = entity.StationId,
                DateEvent = entity.DateEvent,
                EventId = entity.EventId,
                Message = entity.Message,
                Count = entity.Count,
                UserCode = entity.UserCode,
                PairId = entity.PairId
            };
        }
    }
}
