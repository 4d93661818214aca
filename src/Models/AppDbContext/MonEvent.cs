/*
 * Entity for one MonEvent with an int Id, a Name and an EventTypeId that links to a MonEventType.
 * It also holds an int IsSingleEvent and the MonStationsEventHistory rows that refer to it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    /// <summary>
    /// ?????????????? ???????? ?????????? 
    /// </summary>
    public class MonEvent
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public int EventTypeId { get; set; }

        
        /// <summary>
        /// An int, not a bool; any integer value is stored and copied as is.
        /// </summary>
        public int IsSingleEvent { get; set; }

        
        public virtual MonEventType EventType { get; set; }

        
        /// <summary>
        /// Empty list by default, so new events can be given history rows without a null check.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MonStationsEventHistory> MonStationsEventHistories { get; set; } = new System.Collections.Generic.List<MonStationsEventHistory>();
    }
}
