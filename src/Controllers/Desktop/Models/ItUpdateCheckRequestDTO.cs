/*
 * Carries a station serial number and the versions it reports, for update checks.
 */
namespace Service.Controllers.Desktop.Models
{
    public class ItUpdateCheckRequestDTO
    {
        public List<string> Versions { get; set; } = new List<string>();
        public string SerialNumber { get; set; } = string.Empty;
    }
}
