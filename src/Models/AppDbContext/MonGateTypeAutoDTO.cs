/*
 * Mirror of MonGateType's Id and Name with implicit conversions both ways. The two collections are
 * not carried.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    public class MonGateTypeAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }


        /// <summary>
        /// A null entity gives null. Otherwise Id and Name go into a fresh DTO, whatever the
        /// entity's collections hold.
        /// </summary>
        public static implicit operator MonGateTypeAutoDTO(MonGateType entity)
        {
            if (entity == null) return null;

            return new MonGateTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }


        /// <summary>
        /// The new MonGateType has empty MonGateCfgTypes and MonGates lists from its initializers.
        /// </summary>
        public static implicit operator MonGateType(MonGateTypeAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonGateType()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }
    }
}
