/*
 * Holds one LogUser record as a flat object and converts it to and from the LogUser entity with a
 * pair of implicit operators. Both operators copy the same eleven properties one to one and pass
 * null straight through, so a caller can assign one type to a variable of the other with no cast.
 * The request and response bodies stay JSON text and are never parsed here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
    public class LogUserAutoDTO 
    {

        
        public System.Guid Id { get; set; }

        
        public string HttpMethod { get; set; }

        
        public string RequestUrl { get; set; }

        
        public string RequestBodyJson { get; set; }

        
        public string ResponseBodyJson { get; set; }

        
        public System.DateTime StartTime { get; set; }

        
        /// <summary>
        /// Nullable in both types, so a record with no end time converts in either direction with
        /// EndTime still null.
        /// </summary>
        public Nullable<System.DateTime> EndTime { get; set; }

        
        /// <summary>
        /// Nullable like EndTime; a null duration stays null through both conversions and is not
        /// worked out from StartTime and EndTime here.
        /// </summary>
        public Nullable<long> DurationMs { get; set; }

        
        public string IpAddress { get; set; }

        
        public string ControllerName { get; set; }

        
        public string ActionName { get; set; }


        /// <summary>
        /// Runs when a LogUser is assigned to a LogUserAutoDTO variable. A null entity gives null
        /// instead of throwing, so the result of a lookup that found nothing can be converted
        /// directly.
        /// </summary>
        public static implicit operator LogUserAutoDTO(LogUser entity)
        {
            if (entity == null) return null;

            return new LogUserAutoDTO()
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
        /// Builds a new LogUser from the DTO's values. It does not return the entity the DTO may
        /// have come from, so changes to the result do not reach that earlier object.
        /// </summary>
        public static implicit operator LogUser(LogUserAutoDTO entity)
        {
            if (entity == null) return null;

            return new LogUser()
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
