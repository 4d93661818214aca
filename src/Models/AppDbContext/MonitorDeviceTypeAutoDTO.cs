/*
 * Mirror of MonitorDeviceType with implicit conversions that copy Id, Name and DeviceCfgTypeId
 * into a new object in either direction and map null to null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ?????? ?????????????????? ???????????? 
        /// </summary>
    public class MonitorDeviceTypeAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public Nullable<int> DeviceCfgTypeId { get; set; }


        /// <summary>
        /// A null entity gives null; a null DeviceCfgTypeId is kept as null.
        /// </summary>
        public static implicit operator MonitorDeviceTypeAutoDTO(MonitorDeviceType entity)
        {
            if (entity == null) return null;

            return new MonitorDeviceTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                DeviceCfgTypeId = entity.DeviceCfgTypeId,
            };
        }


        /// <summary>
        /// Returns a new MonitorDeviceType holding exactly the DTO's three values.
        /// </summary>
        public static implicit operator MonitorDeviceType(MonitorDeviceTypeAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonitorDeviceType()
            {
                Id = entity.Id,
                Name = entity.Name,
                DeviceCfgTypeId = entity.DeviceCfgTypeId,
            };
        }
    }
}
