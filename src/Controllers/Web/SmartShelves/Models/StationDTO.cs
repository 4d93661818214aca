/*
 * Plain data carrier for a station or smart-shelf edit request.
 */
using System;

namespace Service.Controllers.Web.SmartShelves.Models
{
    public class StationDTO
    {
        public Guid? ID { get; set; }
        public string? Name { get; set; }
        public Guid? LibraryID { get; set; }
    }
}
