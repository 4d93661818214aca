/*
 * Request and response texts with a session duration, tied to SN, an RFID code and a reader ID.
 * Every field is optional.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItAssistentHistoryDTO
    {
        public string? SN { get; set; }
        public string? RequestText { get; set; }
        public string? ResponseText { get; set; }
        public decimal? SessionDuration { get; set; }
        public string? RFIDCode { get; set; }
        public int? ReaderID { get; set; }
    }
}
