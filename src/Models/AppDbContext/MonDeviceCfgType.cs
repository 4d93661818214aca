/*
 * Entity with an int Id and a Name, converted by MonDeviceCfgTypeAutoDTO.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    /// <summary>
    /// ???? ???????????????? ???????????? 
    /// </summary>
    public class MonDeviceCfgType
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }
    }
}
