/*
 * Holds one LogVending record as a flat object and converts it to and from the LogVending entity
 * with implicit operators. Each direction copies the same eleven properties one to one, returns a
 * new instance, and maps null to null. A caller can therefore assign an entity to a DTO variable,
 * or the reverse, without a cast.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
    public class LogVendingAutoDTO 
    {

        
        public System.Guid Id { get; set; }

        
        public string HttpMethod { get; set; }

        
        public string RequestUrl { get; set; }

        
        public string RequestBodyJson { get; set; }

        
        public string ResponseBodyJson { get; set; }

        
        public System.DateTime StartTime { get; set; }

        
        public Nullable<System.DateTime> EndTime { get; set; }

        
        /// <summary>
        /// Nullable, and copied unchanged; this type never computes it from StartTime and EndTime.
        /// </summary>
        public Nullable<long> DurationMs { get; set; }

        
        public string IpAddress { get; set; }

        
        public string ControllerName { get; set; }

        
        public string ActionName { get; set; }


        /// <summary>
        /// Runs on assignment from LogVending. It checks for null first, so converting a missing
        /// entity yields null and not a NullReferenceException.
        /// </summary>
        public static implicit operator LogVendingAutoDTO(LogVending entity)
        {
            if (entity == null) return null;

            return new LogVendingAutoDTO()
            {
                Id = entity.Id,
                HttpMethod = entity.HttpMethod,
                RequestUrl = entity.RequestUrl,
                RequestBodyJson = entity.RequestBodyJson,
                ResponseBodyJson = entity.ResponseBodyJson,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                DurationMs = entity.DurationMs,
                IpAddress = entity.IpAddress,
                ControllerName = entity.ControllerName,
                ActionName = entity.ActionName,
            };
        }


        /// <summary>
        /// Builds a new LogVending from the DTO. Every field is taken from the DTO, so any value
        /// not set on the DTO reaches the entity as the type's default, for example Guid.Empty for
        /// Id.
        /// </summary>
        public static implicit operator LogVending(LogVendingAutoDTO entity)
        {
            if (entity == null) return null;

            return new LogVending()
            {
                Id = entity.Id,
                HttpMethod = entity.HttpMethod,
                RequestUrl = entity.RequestUrl,
                RequestBodyJson = entity.RequestBodyJson,
                ResponseBodyJson = entity.ResponseBodyJson,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                DurationMs = entity.DurationMs,
                IpAddress = entity.IpAddress,
                ControllerName = entity.ControllerName,
                ActionName = entity.ActionName,
            };
        }
    }
}
