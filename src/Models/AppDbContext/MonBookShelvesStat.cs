/*
 * Entity tying a book to a station at a creation time, with a nullable IsOnline flag and a
 * CountTakes count. Each side is referenced both by an id and by a navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    public class MonBookShelvesStat
    {

        
        public int Id { get; set; }

        
        public System.DateTime DateCreated { get; set; }

        
        public System.Guid StationId { get; set; }

        
        public int BookId { get; set; }

        
        public Nullable<bool> IsOnline { get; set; }

        
        public int CountTakes { get; set; }

        
        /// <summary>
        /// Book and Station are virtual references that match BookId and StationId.
        /// MonBookShelvesStatAutoDTO copies only the ids, never these objects.
        /// </summary>
        public virtual LibBook Book { get; set; }

        
        public virtual MonStation Station { get; set; }

    }
}
