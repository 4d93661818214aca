/*
 * One event record with an event type, an optional date, ReaderRFID, ReaderFIO and MasterRfidId.
 * CellNumber and Cell are held as two separate integers.
 */
namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItSafeKeeperHistoryDTO
    {
        public int? CellNumber { get; set; }
        public int? Cell { get; set; }
        public string? SN { get; set; }
        public int? EventTypeId { get; set; }
        public string? ReaderRFID { get; set; }
        public string? ReaderFIO { get; set; }
        public int? MasterRfidId { get; set; }
        public DateTime? EventDate { get; set; }
    }
}
