/*
 * Mirrors MainModule with the same two properties and converts both ways through implicit
 * operators that copy Id and Name and map null to null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    public class MainModuleAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }


        /// <summary>
        /// A null MainModule yields a null DTO. Otherwise a new DTO is created carrying the
        /// entity's Id and Name.
        /// </summary>
        public static implicit operator MainModuleAutoDTO(MainModule entity)
        {
            if (entity == null) return null;

            return new MainModuleAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }


        /// <summary>
        /// Returns a new MainModule whose Id and Name come straight from the DTO.
        /// </summary>
        public static implicit operator MainModule(MainModuleAutoDTO entity)
        {
            if (entity == null) return null;

            return new MainModule()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }
    }
}
