/*
 * Vending operation record keyed by RecID: a cell number, book code and name, MasterID and
 * UserCode, sent with SN. Every field is nullable.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItVendingOperationDTO
    {
        public string? SN { get; set; }
        public int? RecID { get; set; }
        public int? CellNo { get; set; }
        public string? BookCode { get; set; }
        public string? BookName { get; set; }
        public int? MasterID { get; set; }
        public string? UserCode { get; set; }
    }
}
