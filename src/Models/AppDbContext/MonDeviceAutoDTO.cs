/*
 * Flat copy of MonDevice's scalar properties with implicit conversions to and from the entity.
 * Each direction copies the eight scalar values into a new instance and maps null to null. The
 * Library and Type references and the MonDeviceData collection are not carried.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ???????????? ?????????? 
        /// </summary>
    public class MonDeviceAutoDTO 
    {

        
        public System.Guid Id { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        /// <summary>
        /// Keeps the same [Required] rule as the entity, so validating the DTO rejects a missing
        /// Name. The conversion operators do not check it, however, and a null Name passes through
        /// them.
        /// </summary>
        [Required]
        
        public string Name { get; set; }

        
        public int TypeId { get; set; }

        
        public Nullable<System.DateTime> LastUpdate { get; set; }

        
        public string Cfg { get; set; }

        
        public string Cfg2 { get; set; }

        
        public System.Guid LibraryId { get; set; }


        /// <summary>
        /// Reads only scalar properties from the entity, so a device whose related objects were
        /// never loaded still converts fully.
        /// </summary>
        public static implicit operator MonDeviceAutoDTO(MonDevice entity)
        {
            if (entity == null) return null;

            return new MonDeviceAutoDTO()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                TypeId = entity.TypeId,
                LastUpdate = entity.LastUpdate,
                Cfg = entity.Cfg,
                Cfg2 = entity.Cfg2,
                LibraryId = entity.LibraryId,
            };
        }


        /// <summary>
        /// The new MonDevice has Library and Type null, and MonDeviceData is the empty list from
        /// its initializer. Only the id fields keep the links.
        /// </summary>
        public static implicit operator MonDevice(MonDeviceAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonDevice()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                TypeId = entity.TypeId,
                LastUpdate = entity.LastUpdate,
                Cfg = entity.Cfg,
                Cfg2 = entity.Cfg2,
                LibraryId = entity.LibraryId,
            };
        }
    }
}
