/*
 * Entity for one MonGate: a Guid id, a required Name and Ip, an optional Port, a type id, a config
 * type id, an optional last update time, a library id and a creation time. Each of the three ids
 * is matched by a navigation property. The gate also owns four child collections (counters,
 * MonGatesEa rows, event history and MonMonoGateCountDevice rows). Each collection starts as an
 * empty list.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    public class MonGate
    {

        
        public System.Guid Id { get; set; }

        
        /// <summary>
        /// Validation through DataAnnotations rejects a null, empty or whitespace-only Name; Ip
        /// below is held to the same rule.
        /// </summary>
        [Required]
        
        public string Name { get; set; }

        
        [Required]
        
        public string Ip { get; set; }

        
        /// <summary>
        /// Nullable, so a gate may be stored with no port; the conversions keep null as null.
        /// </summary>
        public Nullable<int> Port { get; set; }

        
        public int TypeId { get; set; }

        
        public int CfgTypeId { get; set; }

        
        public Nullable<System.DateTime> LastUpdate { get; set; }

        
        public System.Guid LibraryId { get; set; }

        
        public System.DateTime DateCreated { get; set; }


        /// <summary>
        /// CfgType, Library and Type match CfgTypeId, LibraryId and TypeId. MonGateAutoDTO copies
        /// only the ids.
        /// </summary>
        public virtual MonGateCfgType CfgType { get; set; }

        
        public virtual LibLibrary Library { get; set; }

        
        public virtual MonGateType Type { get; set; }

        
        /// <summary>
        /// This and the three collections below are initialized to empty lists, so a new gate never
        /// has a null child collection.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MonGatesCounter> MonGatesCounters { get; set; } = new System.Collections.Generic.List<MonGatesCounter>();

        
        public virtual System.Collections.Generic.ICollection<MonGatesEa> MonGatesEas { get; set; } = new System.Collections.Generic.List<MonGatesEa>();

        
        public virtual System.Collections.Generic.ICollection<MonGatesEventHistory> MonGatesEventHistories { get; set; } = new System.Collections.Generic.List<MonGatesEventHistory>();

        
        public virtual System.Collections.Generic.ICollection<MonMonoGateCountDevice> MonMonoGateCountDevices { get; set; } = new System.Collections.Generic.List<MonMonoGateCountDevice>();
    }
}
