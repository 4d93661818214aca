/*
 * Flat copy of MonGatesEventHistory's six scalar properties with implicit conversions both ways.
 * Each conversion creates a new object and maps null to null. The Gate reference is not carried.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ?????????????????? ?????????? 
        /// </summary>
    public class MonGatesEventHistoryAutoDTO 
    {

        
        public int Id { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        public System.Guid GateId { get; set; }

        
        public int EventId { get; set; }

        
        public string Comment { get; set; }

        
        public int Count { get; set; }


        /// <summary>
        /// Runs on assignment from MonGatesEventHistory. Comment may be null and is copied as null.
        /// </summary>
        public static implicit operator MonGatesEventHistoryAutoDTO(MonGatesEventHistory entity)
        {
            if (entity == null) return null;

            return new MonGatesEventHistoryAutoDTO()
            {
                Id = entity.Id,
                DateValue = entity.DateValue,
                GateId = entity.GateId,
                EventId = entity.EventId,
                Comment = entity.Comment,
                Count = entity.Count,
            };
        }


        /// <summary>
        /// The returned entity has GateId and EventId set and Gate null. Count is copied exactly,
        /// for example 4 stays 4.
        /// </summary>
        public static implicit operator MonGatesEventHistory(MonGatesEventHistoryAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonGatesEventHistory()
            {
                Id = entity.Id,
                DateValue = entity.DateValue,
                GateId = entity.GateId,
                EventId = entity.EventId,
                Comment = entity.Comment,
                Count = entity.Count,
            };
        }
    }
}
