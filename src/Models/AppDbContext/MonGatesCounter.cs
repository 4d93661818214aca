/*
 * Entity for one MonGatesCounter row: an int Id, the gate it belongs to, a timestamp, and optional
 * in and out values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ???????????????? ?????????? 
    /// </summary>
    public class MonGatesCounter
    {

        
        public int Id { get; set; }

        
        public System.Guid GateId { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        /// <summary>
        /// ValueIn and ValueOut are nullable, so either side can be recorded while the other is
        /// unknown.
        /// </summary>
        public Nullable<int> ValueIn { get; set; }

        
        public Nullable<int> ValueOut { get; set; }

        
        public virtual MonGate Gate { get; set; }
    }
}
