/*
 * Body carrying just an optional OwnerID GUID.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItStationLibraryDTO
    {
        public Guid? OwnerID { get; set; }
    }
}
