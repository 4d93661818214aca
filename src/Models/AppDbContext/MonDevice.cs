/*
 * Entity for one MonDevice: a Guid id, a creation time, a required Name, a type id, an optional
 * last update time, two free-form Cfg strings and the owning library's id. It links to its
 * LibLibrary and MonDeviceType and to a collection of MonDeviceDatum rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ???????????? ?????????? 
    /// </summary>
    public class MonDevice
    {

        
        public System.Guid Id { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        /// <summary>
        /// DataAnnotations validation rejects a null, empty or whitespace-only Name. The attribute
        /// has no effect on plain assignments.
        /// </summary>
        [Required]
        
        public string Name { get; set; }

        
        public int TypeId { get; set; }

        
        public Nullable<System.DateTime> LastUpdate { get; set; }

        
        public string Cfg { get; set; }

        
        public string Cfg2 { get; set; }

        
        public System.Guid LibraryId { get; set; }

        
        public virtual LibLibrary Library { get; set; }

        
        public virtual MonDeviceType Type { get; set; }

        
        /// <summary>
        /// Starts as an empty list, so items can be added to a new device without a null check.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MonDeviceDatum> MonDeviceData { get; set; } = new System.Collections.Generic.List<MonDeviceDatum>();
    }
}
