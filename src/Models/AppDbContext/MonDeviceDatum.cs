/*
 * Entity for one MonDeviceDatum row of a device. It is keyed by an int Id and placed in time by a
 * date plus an int HourValue. It holds three counts and an IP address, and points back to its
 * MonDevice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ???????????? ???????????? 
    /// </summary>
    public class MonDeviceDatum
    {

        
        public int Id { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        /// <summary>
        /// Plain int with no range check in this type; any value set is stored as is.
        /// </summary>
        public int HourValue { get; set; }

        
        public System.Guid DeviceId { get; set; }

        
        public int SoftOnlineCount { get; set; }

        
        public int DeviceOkCount { get; set; }

        
        public int DeviceErrorCount { get; set; }

        
        public string IpAddress { get; set; }

        
        /// <summary>
        /// Navigation property matching DeviceId; the DTO conversions carry only DeviceId.
        /// </summary>
        public virtual MonDevice Device { get; set; }
    }
}
