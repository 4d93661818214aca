/*
 * Flat copy of MonGatesEa's four scalar properties with implicit conversions both ways. Each
 * conversion creates a new object and maps null to null. The Gate reference is left out.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{

    
        /// <summary>
        /// ?????????????? ?? ?????????????? ???????????? 
        /// </summary>
    public class MonGatesEaAutoDTO 
    {

        
        public int Id { get; set; }

        
        public System.Guid GateId { get; set; }

        
        public System.DateTime DateValue { get; set; }

        
        public string Uid { get; set; }


        /// <summary>
        /// Copies Id, GateId, DateValue and Uid; the Uid string is passed over as is, with no
        /// format check.
        /// </summary>
        public static implicit operator MonGatesEaAutoDTO(MonGatesEa entity)
        {
            if (entity == null) return null;

            return new MonGatesEaAutoDTO()
            {
                Id = entity.Id,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                Uid = entity.Uid,
            };
        }


        /// <summary>
        /// The new MonGatesEa has Gate null; GateId alone keeps the link.
        /// </summary>
        public static implicit operator MonGatesEa(MonGatesEaAutoDTO entity)
        {
            if (entity == null) return null;

            return new MonGatesEa()
            {
                Id = entity.Id,
                GateId = entity.GateId,
                DateValue = entity.DateValue,
                Uid = entity.Uid,
            };
        }
    }
}
