/*
 * Identifies an order by OrderID, with SN and an optional StateID.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItOrderDTO
    {
        public int? OrderID { get; set; }
        public string? SN { get; set; }
        public int? StateID { get; set; }
    }
}
