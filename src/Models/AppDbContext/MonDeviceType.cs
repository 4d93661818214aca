/*
 * Entity with an int Id, a Name and an optional DeviceCfgTypeId, plus the collection of MonDevice
 * rows that reference this type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ?????? ?????????????????? ???????????? 
    /// </summary>
    public class MonDeviceType
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        /// <summary>
        /// Nullable, so a type can exist with no config type assigned.
        /// </summary>
        public Nullable<int> DeviceCfgTypeId { get; set; }

        
        /// <summary>
        /// Initialized to an empty list, so the collection is never null on a newly created
        /// instance.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MonDevice> MonDevices { get; set; } = new System.Collections.Generic.List<MonDevice>();
    }
}
