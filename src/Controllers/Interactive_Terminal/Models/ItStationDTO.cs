/*
 * Station record in which StationID and ID are both GUIDs, alongside SN, LibraryID, TypeID, Name
 * and a Config string.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItStationDTO
    {
        public Guid? StationID { get; set; }
        public Guid? ID { get; set; }
        public string? SN { get; set; }
        public Guid? LibraryID { get; set; }
        public int? TypeID { get; set; }
        public string? Name { get; set; }
        public string? Config { get; set; }
    }
}
