/*
 * Converts between this DTO and MonitorDeviceDatum with implicit operators that copy the same ten
 * properties in both directions and map null to null. Besides the identifiers, the record holds a
 * creation time, a device id, a date with an int hour, and three int counts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ???????????? ?????????????????? ???????????? ???????????????? ?????????? ?? ??????????????
        /// ?????? ?????????? ???????????????? ???????? ???????????? ???????? ?????? ?? ?????? ??????????
        /// </summary>
    public class MonitorDeviceDatumAutoDTO 
    {

        
        /// <summary>
        /// Both IdKey and Id are marked [Key], so code that reads DataAnnotations finds two key
        /// members on this type. Changing either attribute changes what counts as the key.
        /// </summary>
        [Key]
        public System.Guid IdKey { get; set; }

        
        [Key]
        public int Id { get; set; }

        
        /// <summary>
        /// A third identifier alongside IdKey and Id. It is copied in both directions but not read
        /// anywhere in this type.
        /// </summary>
        public System.Guid InternalGuid { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        public System.Guid DeviceId { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        public int HourValue { get; set; }

        
        public int SoftOnlineCount { get; set; }

        
        public int DeviceOkCount { get; set; }

        
        public int DeviceErrorCount { get; set; }


        /// <summary>
        /// Runs on assignment from MonitorDeviceDatum. It copies IdKey, Id and InternalGuid
        /// together with the data fields, so the DTO keeps every identifier of the source row.
        /// </summary>
        public static implicit operator MonitorDeviceDatumAutoDTO(MonitorDeviceDatum entity)
        {
            if (entity == null) return null;

            return new MonitorDeviceDatumAutoDTO()
            {
                IdKey = entity.IdKey,
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateCreated = entity.DateCreated,
                DeviceId = entity.DeviceId,
                DateValue = entity.DateValue,
                HourValue = entity.HourValue,
                SoftOnlineCount = entity.SoftOnlineCount,
                DeviceOkCount = entity.DeviceOkCount,
                DeviceErrorCount = entity.DeviceErrorCount,
            };
        }


        /// <summary>
        /// Creates a new MonitorDeviceDatum from all ten DTO values. A DTO whose IdKey was never
        /// set passes Guid.Empty through to the entity.
        /// </summary>
        public static implicit operator MonitorDeviceDatum(MonitorDeviceDatumAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonitorDeviceDatum()
            {
                IdKey = entity.IdKey,
                Id = entity.Id,
                InternalGuid = entity.InternalGuid,
                DateCreated = entity.DateCreated,
                DeviceId = entity.DeviceId,
                DateValue = entity.DateValue,
                HourValue = entity.HourValue,
                SoftOnlineCount = entity.SoftOnlineCount,
                DeviceOkCount = entity.DeviceOkCount,
                DeviceErrorCount = entity.DeviceErrorCount,
            };
        }
    }
}
