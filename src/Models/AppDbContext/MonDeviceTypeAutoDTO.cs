/*
 * Mirror of MonDeviceType's three scalar properties with implicit conversions both ways. Both copy
 * Id, Name and DeviceCfgTypeId into a new object and map null to null. The MonDevices collection
 * is not carried.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ?????? ?????????????????? ???????????? 
        /// </summary>
    public class MonDeviceTypeAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public Nullable<int> DeviceCfgTypeId { get; set; }


        /// <summary>
        /// Converts without touching MonDevices, so the entity's device list need not be loaded.
        /// </summary>
        public static implicit operator MonDeviceTypeAutoDTO(MonDeviceType entity)
        {
            if (entity == null) return null;

            return new MonDeviceTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                DeviceCfgTypeId = entity.DeviceCfgTypeId,
            };
        }


        /// <summary>
        /// The new MonDeviceType gets the DTO's scalars; MonDevices is the empty list from its
        /// initializer, not the original devices.
        /// </summary>
        public static implicit operator MonDeviceType(MonDeviceTypeAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonDeviceType()
            {
                Id = entity.Id,
                Name = entity.Name,
                DeviceCfgTypeId = entity.DeviceCfgTypeId,
            };
        }
    }
}
