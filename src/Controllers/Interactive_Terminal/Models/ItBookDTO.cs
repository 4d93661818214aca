/*
 * Bundles book, search, rating and order fields in one nullable shape, so a request can carry only
 * the subset it needs. BookRFID and RfidCode are separate properties, so two RFID codes can travel
 * in one request.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItBookDTO
    {
        public string? SN { get; set; }
        public string? BookName { get; set; }
        public string? BookCode { get; set; }
        public string? SearchString { get; set; }
        public int? IsOnShelf { get; set; }
        public int? TakesCount { get; set; }
        public string? UserCode { get; set; }
        public string? UserName { get; set; }
        public int? Rate { get; set; }
        public int? VolumeComplete { get; set; }
        public string? BookRFID { get; set; }
        public int? OrderID { get; set; }
        public string? RfidCode { get; set; }
        public int? Rank { get; set; }
    }
}
