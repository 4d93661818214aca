/*
 * Patron fields in one nullable shape, with OpID and ReaderID as in EasyBookDllReaderDTO plus
 * FontSizeID and LangID. RfidCode and Rfid are separate properties, and so are ID and ReaderID.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItPatronDTO
    {
        public int? OpID { get; set; }
        public int? ID { get; set; }
        public int? ReaderID { get; set; }
        public string? Name { get; set; }
        public string? AbisCode { get; set; }
        public string? RfidCode { get; set; }
        public string? SerialNumber { get; set; }
        public string? Rfid { get; set; }
        public string? Email { get; set; }
        public int? FontSizeID { get; set; }
        public int? LangID { get; set; }
        public string? SN { get; set; }
    }
}
