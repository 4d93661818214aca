/*
 * Flat copy of MonDeviceDatum without its Device reference, with implicit conversions both ways.
 * Each conversion copies the eight scalar properties, including the three counters and the IP
 * address, into a new object. A null input gives null. A round trip keeps the device link only as
 * DeviceId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ???????????? ???????????? 
        /// </summary>
    public class MonDeviceDatumAutoDTO 
    {

        
        public int Id { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        /// <summary>
        /// Copied unchanged in both directions; no conversion checks or adjusts the hour value.
        /// </summary>
        public int HourValue { get; set; }

        
        public System.Guid DeviceId { get; set; }

        
        public int SoftOnlineCount { get; set; }

        
        public int DeviceOkCount { get; set; }

        
        public int DeviceErrorCount { get; set; }

        
        public string IpAddress { get; set; }


        /// <summary>
        /// Runs on assignment from MonDeviceDatum. Only scalars are read, so the Device reference
        /// may be unloaded.
        /// </summary>
        public static implicit operator MonDeviceDatumAutoDTO(MonDeviceDatum entity)
        {
            if (entity == null) return null;

            return new MonDeviceDatumAutoDTO()
            {
                Id = entity.Id,
                DateValue = entity.DateValue,
                HourValue = entity.HourValue,
                DeviceId = entity.DeviceId,
                SoftOnlineCount = entity.SoftOnlineCount,
                DeviceOkCount = entity.DeviceOkCount,
                DeviceErrorCount = entity.DeviceErrorCount,
                IpAddress = entity.IpAddress,
            };
        }


        /// <summary>
        /// The returned MonDeviceDatum has DeviceId set and Device null. Its counters are copied
        /// exactly, for example SoftOnlineCount 3, DeviceOkCount 2 and DeviceErrorCount 1 stay 3, 2
        /// and 1.
        /// </summary>
        public static implicit operator MonDeviceDatum(MonDeviceDatumAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonDeviceDatum()
            {
                Id = entity.Id,
                DateValue = entity.DateValue,
                HourValue = entity.HourValue,
                DeviceId = entity.DeviceId,
                SoftOnlineCount = entity.SoftOnlineCount,
                DeviceOkCount = entity.DeviceOkCount,
                DeviceErrorCount = entity.DeviceErrorCount,
                IpAddress = entity.IpAddress,
            };
        }
    }
}
