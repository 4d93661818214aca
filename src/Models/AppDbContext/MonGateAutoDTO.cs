/*
 * Flat copy of MonGate's nine scalar properties with implicit conversions both ways. Each
 * conversion creates a new object and maps null to null. The three navigation references and four
 * child collections are not carried, so a round trip keeps relations only through TypeId,
 * CfgTypeId and LibraryId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
    public class MonGateAutoDTO 
    {

        
        public System.Guid Id { get; set; }

        
        [Required]
        
        public string Name { get; set; }

        
        /// <summary>
        /// Same [Required] rule as on the entity. The operators below do not enforce it, so a null
        /// Ip converts without error.
        /// </summary>
        [Required]
        
        public string Ip { get; set; }

        
        public Nullable<int> Port { get; set; }

        
        public int TypeId { get; set; }

        
        public int CfgTypeId { get; set; }

        
        public Nullable<System.DateTime> LastUpdate { get; set; }

        
        public System.Guid LibraryId { get; set; }

        
        public System.DateTime DateCreated { get; set; }



        /// <summary>
        /// Reads scalars only, so a gate with unloaded references or collections still converts
        /// fully.
        /// </summary>
        public static implicit operator MonGateAutoDTO(MonGate entity)
        {
            if (entity == null) return null;

            return new MonGateAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                Ip = entity.Ip,
                Port = entity.Port,
                TypeId = entity.TypeId,
                CfgTypeId = entity.CfgTypeId,
                LastUpdate = entity.LastUpdate,
                LibraryId = entity.LibraryId,
                DateCreated = entity.DateCreated,
            };
        }


        /// <summary>
        /// The new MonGate has the DTO's scalar values, null CfgType, Library and Type, and four
        /// empty child lists. It does not restore the original gate's related data.
        /// </summary>
        public static implicit operator MonGate(MonGateAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonGate()
            {
                Id = entity.Id,
                Name = entity.Name,
                Ip = entity.Ip,
                Port = entity.Port,
                TypeId = entity.TypeId,
                CfgTypeId = entity.CfgTypeId,
                LastUpdate = entity.LastUpdate,
                LibraryId = entity.LibraryId,
                DateCreated = entity.DateCreated,
            };
        }
    }
}
