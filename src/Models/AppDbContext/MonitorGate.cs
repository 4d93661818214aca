/*
 * Entity for one MonitorGate: a Guid id, a required Name and Ip, an optional Port, a type id and
 * last update time, and a library id. It has no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    public class MonitorGate
    {

        
        public System.Guid Id { get; set; }

        
        [Required]
        
        public string Name { get; set; }

        
        [Required]
        
        public string Ip { get; set; }

        
        public Nullable<int> Port { get; set; }

        
        /// <summary>
        /// Nullable here, unlike MonGate, which stores an int TypeId.
        /// </summary>
        public Nullable<int> TypeId { get; set; }

        
        public Nullable<System.DateTime> LastUpdate { get; set; }

        
        public System.Guid LibraryId { get; set; }
    }
}
