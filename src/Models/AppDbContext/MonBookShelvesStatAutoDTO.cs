/*
 * Flat copy of MonBookShelvesStat without its Book and Station references, with implicit
 * conversions both ways. Each conversion copies the six scalar properties, returns a new object
 * and maps null to null. Relations survive a round trip only as BookId and StationId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
    public class MonBookShelvesStatAutoDTO 
    {

        
        public int Id { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        public System.Guid StationId { get; set; }

        
        public int BookId { get; set; }

        
        /// <summary>
        /// Three-state value: true, false or null. Null passes through both conversions unchanged.
        /// </summary>
        public Nullable<bool> IsOnline { get; set; }

        
        public int CountTakes { get; set; }


        /// <summary>
        /// Runs on assignment from MonBookShelvesStat. Only scalar values are read, so the entity's
        /// Book and Station need not be loaded for this to work.
        /// </summary>
        public static implicit operator MonBookShelvesStatAutoDTO(MonBookShelvesStat entity)
        {
            if (entity == null) return null;

            return new MonBookShelvesStatAutoDTO()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                StationId = entity.StationId,
                BookId = entity.BookId,
                IsOnline = entity.IsOnline,
                CountTakes = entity.CountTakes,
            };
        }


        /// <summary>
        /// The returned entity has BookId and StationId set but Book and Station left null. Code
        /// that needs those objects must load them separately.
        /// </summary>
        public static implicit operator MonBookShelvesStat(MonBookShelvesStatAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonBookShelvesStat()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                StationId = entity.StationId,
                BookId = entity.BookId,
                IsOnline = entity.IsOnline,
                CountTakes = entity.CountTakes,
            };
        }
    }
}
