/*
 * A monitoring snapshot for SN as eleven nullable flags, Part1 to Part11, so a missing value stays
 * distinct from false. Each part is known only by its number.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItStationMonitoringDTO
    {
        public string? SN { get; set; }
        public bool? Part1 { get; set; }
        public bool? Part2 { get; set; }
        public bool? Part3 { get; set; }
        public bool? Part4 { get; set; }
        public bool? Part5 { get; set; }
        public bool? Part6 { get; set; }
        public bool? Part7 { get; set; }
        public bool? Part8 { get; set; }
        public bool? Part9 { get; set; }
        public bool? Part10 { get; set; }
        public bool? Part11 { get; set; }
    }
}
