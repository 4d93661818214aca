/*
 * Settings record with OpID, SN, LibraryID, two type IDs, an optional ParentID, a cell count and
 * shift, and two IP addresses. The addresses are held as plain strings with no format check in
 * this class.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItSafeKeeperDTO
    {
        public int? OpID { get; set; }
        public string? SN { get; set; }
        public Guid? LibraryID { get; set; }
        public int? StationTypeID { get; set; }
        public int? SafeKeeperTypeID { get; set; }
        public string? Name { get; set; }
        public Guid? ParentID { get; set; }
        public int? CellsCount { get; set; }
        public int? CellsShift { get; set; }
        public string? IpAddress { get; set; }
        public string? ControllerIP { get; set; }
    }
}
