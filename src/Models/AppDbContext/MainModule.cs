/*
 * Entity with an int Id and a string Name; MainModuleAutoDTO converts to and from it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    public class MainModule
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

    }
}
