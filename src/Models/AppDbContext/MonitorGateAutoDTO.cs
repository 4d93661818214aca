/*
 * Mirror of MonitorGate's seven properties with implicit conversions both ways. Each direction
 * copies every property into a new object and maps null to null, so a round trip keeps all values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
    public class MonitorGateAutoDTO 
    {

        
        public System.Guid Id { get; set; }

        
        [Required]
        
        public string Name { get; set; }

        
        [Required]
        
        public string Ip { get; set; }

        
        public Nullable<int> Port { get; set; }

        
        public Nullable<int> TypeId { get; set; }

        
        public Nullable<System.DateTime> LastUpdate { get; set; }

        
        public System.Guid LibraryId { get; set; }



        /// <summary>
        /// Runs on assignment from MonitorGate. Name and Ip are copied without checking the
        /// [Required] rule.
        /// </summary>
        public static implicit operator MonitorGateAutoDTO(MonitorGate entity)
        {
            if (entity == null) return null;

            return new MonitorGateAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                Ip = entity.Ip,
                Port = entity.Port,
                TypeId = entity.TypeId,
                LastUpdate = entity.LastUpdate,
                LibraryId = entity.LibraryId,
            };
        }


        /// <summary>
        /// Builds a new MonitorGate. Null Port, TypeId and LastUpdate stay null.
        /// </summary>
        public static implicit operator MonitorGate(MonitorGateAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonitorGate()
            {
                Id = entity.Id,
                Name = entity.Name,
                Ip = entity.Ip,
                Port = entity.Port,
                TypeId = entity.TypeId,
                LastUpdate = entity.LastUpdate,
                LibraryId = entity.LibraryId,
            };
        }
    }
}
