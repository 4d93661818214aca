/*
 * Entity with an int Id, a Name and a TypeId that links it to a MonGateType. It also holds the
 * MonGate rows using this config type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    public class MonGateCfgType
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public int TypeId { get; set; }

        
        /// <summary>
        /// Navigation property for TypeId; the DTO conversions copy only TypeId.
        /// </summary>
        public virtual MonGateType Type { get; set; }

        
        public virtual System.Collections.Generic.ICollection<MonGate> MonGates { get; set; } = new System.Collections.Generic.List<MonGate>();
    }
}
