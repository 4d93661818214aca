/*
 * Mirror of MonitorDevice's six properties with implicit conversions both ways. Each direction
 * copies every property into a new object and maps null to null, so nothing is lost in a round
 * trip.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ???????????? ?????????? 
        /// </summary>
    public class MonitorDeviceAutoDTO 
    {

        
        /// <summary>
        /// Matches the entity's DeviceId, which is also the only Guid identifier on the DTO.
        /// </summary>
        public System.Guid DeviceId { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        [Required]
        
        public string Name { get; set; }

        
        public Nullable<int> TypeId { get; set; }

        
        public Nullable<int> LastId { get; set; }

        
        public System.Guid LibraryId { get; set; }


        /// <summary>
        /// Null in gives null out. A null Name is copied as is, because [Required] is not checked
        /// here.
        /// </summary>
        public static implicit operator MonitorDeviceAutoDTO(MonitorDevice entity)
        {
            if (entity == null) return null;

            return new MonitorDeviceAutoDTO()
            {
                DeviceId = entity.DeviceId,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                TypeId = entity.TypeId,
                LastId = entity.LastId,
                LibraryId = entity.LibraryId,
            };
        }


        /// <summary>
        /// Builds a new MonitorDevice. Null TypeId and LastId stay null and are not turned into 0.
        /// </summary>
        public static implicit operator MonitorDevice(MonitorDeviceAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonitorDevice()
            {
                DeviceId = entity.DeviceId,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                TypeId = entity.TypeId,
                LastId = entity.LastId,
                LibraryId = entity.LibraryId,
            };
        }
    }
}
