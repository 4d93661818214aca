/*
 * Entity with an int Id and a Name, holding the MonEvent rows of this type.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    /// <summary>
    /// ?????? ?????????????? ???????? ?????????? 
    /// </summary>
    public class MonEventType
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        /// <summary>
        /// Starts empty, so the property is non-null on a new instance.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MonEvent> MonEvents { get; set; } = new System.Collections.Generic.List<MonEvent>();
    }
}
