/*
 * Mirror of MonGateCfgType's Id, Name and TypeId with implicit conversions both ways. Each
 * direction creates a new object and maps null to null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    public class MonGateCfgTypeAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public int TypeId { get; set; }


        /// <summary>
        /// Leaves Type and MonGates behind and copies only the three scalars.
        /// </summary>
        public static implicit operator MonGateCfgTypeAutoDTO(MonGateCfgType entity)
        {
            if (entity == null) return null;

            return new MonGateCfgTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                TypeId = entity.TypeId,
            };
        }


        /// <summary>
        /// The result has Type null and MonGates empty; TypeId alone keeps the link.
        /// </summary>
        public static implicit operator MonGateCfgType(MonGateCfgTypeAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonGateCfgType()
            {
                Id = entity.Id,
                Name = entity.Name,
                TypeId = entity.TypeId,
            };
        }
    }
}
