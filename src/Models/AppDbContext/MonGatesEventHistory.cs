/*
 * Entity for one MonGatesEventHistory row: a timestamp, the gate, an event id, a comment and a
 * count, with a navigation property back to the gate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ?????????????????? ?????????? 
    /// </summary>
    public class MonGatesEventHistory
    {

        
        public int Id { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        public System.Guid GateId { get; set; }

        
        /// <summary>
        /// A plain int with no navigation property in this type, so it can be read only as an id.
        /// </summary>
        public int EventId { get; set; }

        
        public string Comment { get; set; }

        
        public int Count { get; set; }

        
        public virtual MonGate Gate { get; set; }
    }
}
