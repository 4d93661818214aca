/*
 * Describes one return at SN: a ReturnID, the CellNumber, patron and master codes, and the book's
 * code and name.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItReturnDTO
    {
        public string? SN { get; set; }
        public int? ReturnID { get; set; }
        public int? CellNumber { get; set; }
        public string? PatronCode { get; set; }
        public string? PatronName { get; set; }
        public string? MasterCode { get; set; }
        public string? BookCode { get; set; }
        public string? BookName { get; set; }
    }
}
