/*
 * Mirror of MonDeviceCfgType with implicit conversions both ways. Each copies Id and Name into a
 * new object and maps null to null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
        /// <summary>
        /// ???? ???????????????? ???????????? 
        /// </summary>
    public class MonDeviceCfgTypeAutoDTO 
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }


        /// <summary>
        /// Null in gives null out; otherwise the entity's two values go into a fresh DTO.
        /// </summary>
        public static implicit operator MonDeviceCfgTypeAutoDTO(MonDeviceCfgType entity)
        {
            if (entity == null) return null;

            return new MonDeviceCfgTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }


        /// <summary>
        /// Creates a new MonDeviceCfgType from the DTO's Id and Name.
        /// </summary>
        public static implicit operator MonDeviceCfgType(MonDeviceCfgTypeAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonDeviceCfgType()
            {
                Id = entity.Id,
                Name = entity.Name,
            };
        }
    }
}
