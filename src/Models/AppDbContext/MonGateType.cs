/*
 * Entity with an int Id and a Name, holding both the MonGateCfgType rows and the MonGate rows that
 * reference it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    public class MonGateType
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        /// <summary>
        /// This and MonGates start as empty lists, so neither is null on a new instance.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<MonGateCfgType> MonGateCfgTypes { get; set; } = new System.Collections.Generic.List<MonGateCfgType>();

        
        public virtual System.Collections.Generic.ICollection<MonGate> MonGates { get; set; } = new System.Collections.Generic.List<MonGate>();
    }
}
