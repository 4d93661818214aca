/*
 * Flat copy of MonEvent's four scalar properties with implicit conversions both ways. Each returns
 * a new object and maps null to null. EventType and MonStationsEventHistories are left out.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
        /// <summary>
        /// ?????????????? ???????? ?????????? 
        /// </summary>
    public class MonEventAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public int EventTypeId { get; set; }

        
        /// <summary>
        /// Stays an int here too, so a value such as 2 converts unchanged in both directions.
        /// </summary>
        public int IsSingleEvent { get; set; }


        /// <summary>
        /// Copies Id, Name, EventTypeId and IsSingleEvent from the entity into a new DTO.
        /// </summary>
        public static implicit operator MonEventAutoDTO(MonEvent entity)
        {
            if (entity == null) return null;

            return new MonEventAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                EventTypeId = entity.EventTypeId,
                IsSingleEvent = entity.IsSingleEvent,
            };
        }


        /// <summary>
        /// The resulting MonEvent has EventType null and an empty history list; only EventTypeId
        /// keeps the link.
        /// </summary>
        public static implicit operator MonEvent(MonEventAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonEvent()
            {
                Id = entity.Id,
                Name = entity.Name,
                EventTypeId = entity.EventTypeId,
                IsSingleEvent = entity.IsSingleEvent,
            };
        }
    }
}
