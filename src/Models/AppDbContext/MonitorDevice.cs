/*
 * Entity for one MonitorDevice: a Guid DeviceId, a creation time, a required Name, optional TypeId
 * and LastId values, and a library id. It has no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ???????????? ?????????? 
    /// </summary>
    public class MonitorDevice
    {

        
        /// <summary>
        /// Serves as the device's Guid identifier; the type has no property named Id.
        /// </summary>
        public System.Guid DeviceId { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        [Required]
        
        public string Name { get; set; }

        
        /// <summary>
        /// TypeId and LastId are nullable ints, so a device can exist without either.
        /// </summary>
        public Nullable<int> TypeId { get; set; }

        
        public Nullable<int> LastId { get; set; }

        
        public System.Guid LibraryId { get; set; }
    }
}
