/*
 * Service fields from the Services_Post and Services_Put bodies, all nullable, so omitted fields
 * reach WebKpiServiceModify as null.
 */
using System;

namespace Service.Controllers.Web.Personal.Models
{
    public class KpiServiceDTO
    {
        public int? ID { get; set; }

        public string Name { get; set; }

        public int? TypeID { get; set; }

        public bool? IsAuthRequired { get; set; }

        public bool? IsDeleted { get; set; }

        public Guid? LibraryID { get; set; }
    }
}
