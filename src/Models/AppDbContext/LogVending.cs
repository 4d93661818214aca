/*
 * Entity for one LogVending record: HTTP method, URL, request and response bodies kept as JSON
 * strings, start and end times, a duration in milliseconds, an IP address, and controller and
 * action names. LogVendingAutoDTO converts to and from it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    public class LogVending
    {

        
        public System.Guid Id { get; set; }

        
        public string HttpMethod { get; set; }

        
        public string RequestUrl { get; set; }

        
        public string RequestBodyJson { get; set; }

        
        public string ResponseBodyJson { get; set; }

        
        public System.DateTime StartTime { get; set; }

        
        /// <summary>
        /// EndTime and DurationMs are nullable, so a record can be stored before either value is
        /// known.
        /// </summary>
        public Nullable<System.DateTime> EndTime { get; set; }

        
        public Nullable<long> DurationMs { get; set; }

        
        public string IpAddress { get; set; }

        
        public string ControllerName { get; set; }

        
        public string ActionName { get; set; }

    }
}
