/*
 * Flat copy of MonGatesCounter without its Gate reference, with implicit conversions both ways.
 * Each conversion copies the five scalar properties into a new object and maps null to null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ???????????????? ?????????? 
        /// </summary>
    public class MonGatesCounterAutoDTO 
    {

        
        public int Id { get; set; }

        
        public System.Guid GateId { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        /// <summary>
        /// Nulls survive conversion. A row with ValueIn 5 and ValueOut null converts to ValueIn 5
        /// and ValueOut null, not 0.
        /// </summary>
        public Nullable<int> ValueIn { get; set; }

        
        public Nullable<int> ValueOut { get; set; }


        /// <summary>
        /// Only scalars are read, so the Gate reference may be unloaded.
        /// </summary>
        public static implicit operator MonGatesCounterAutoDTO(MonGatesCounter entity)
        {
            if (entity == null) return null;

            return new MonGatesCounterAutoDTO()
            {
                Id = entity.Id,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                ValueIn = entity.ValueIn,
                ValueOut = entity.ValueOut,
            };
        }


        /// <summary>
        /// The returned entity has GateId set and Gate null.
        /// </summary>
        public static implicit operator MonGatesCounter(MonGatesCounterAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonGatesCounter()
            {
                Id = entity.Id,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                ValueIn = entity.ValueIn,
                ValueOut = entity.ValueOut,
            };
        }
    }
}
