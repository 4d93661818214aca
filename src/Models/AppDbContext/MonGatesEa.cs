/*
 * Entity for one MonGatesEa row: an int Id, the gate it belongs to, a timestamp and a Uid string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ?????????????? ?? ?????????????? ???????????? 
    /// </summary>
    public class MonGatesEa
    {

        
        public int Id { get; set; }

        
        public System.Guid GateId { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        public string Uid { get; set; }

        
        /// <summary>
        /// Navigation property for GateId; the DTO conversions carry only GateId.
        /// </summary>
        public virtual MonGate Gate { get; set; }
    }
}
