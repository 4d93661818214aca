/*
 * A banner with an optional display period and image bytes. ID and Interval are not nullable, so
 * they default to 0 when missing from JSON.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItStationBannerDTO
    {
        public int ID { get; set; }
        public string? Name { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public int Interval { get; set; }
        public byte[]? Image { get; set; }
    }
}
