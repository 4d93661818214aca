/*
 * Mirror of MonEventType's Id and Name with implicit conversions both ways. The MonEvents
 * collection is not carried.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
        /// <summary>
        /// ?????? ?????????????? ???????? ?????????? 
        /// </summary>
    public class MonEventTypeAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }


        /// <summary>
        /// A null entity gives null. Otherwise only Id and Name are copied into a new DTO.
        /// </summary>
        public static implicit operator MonEventTypeAutoDTO(MonEventType entity)
        {
            if (entity == null) return null;

            return new MonEventTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }


        /// <summary>
        /// Builds a new MonEventType whose MonEvents is the initializer's empty list.
        /// </summary>
        public static implicit operator MonEventType(MonEventTypeAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonEventType()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }
    }
}
