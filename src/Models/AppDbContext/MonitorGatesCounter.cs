/*
 * Entity for one MonitorGatesCounter row: two Guid identifiers, a long Id, a gate id, a timestamp,
 * and optional in and out values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ???????????????? ?????????? 
    /// </summary>
    public class MonitorGatesCounter
    {

        
        /// <summary>
        /// IdKey and the long Id below both carry [Key], so code that reads DataAnnotations sees
        /// two key members.
        /// </summary>
        [Key]
        public System.Guid IdKey { get; set; }

        
        public System.Guid InternalGuid { get; set; }

        
        /// <summary>
        /// A long here, while MonGatesCounter uses an int Id; values above int.MaxValue fit only in
        /// this type.
        /// </summary>
        [Key]
        public long Id { get; set; }

        
        public System.Guid GateId { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        public Nullable<int> ValueIn { get; set; }

        
        public Nullable<int> ValueOut { get; set; }
    }
}
