/*
 * One station event for SN: EventID, UserCode, Message and a Count, with IsHourType as a nullable
 * flag.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItStationHistoryDTO
    {
        public string? SN { get; set; }
        public int? EventID { get; set; }
        public string? UserCode { get; set; }
        public string? Message { get; set; }
        public int? Count { get; set; }
        public bool? IsHourType { get; set; }
    }
}
