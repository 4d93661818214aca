/*
 * Body shared by two routes. ReaderInfoGet reads ID, RfidCode and DeviceID, and ReaderModify reads
 * every other field but ID. All fields are nullable and passed on unchecked.
 */
namespace Service.Controllers.EasyBook_RFid.dll.Models
{
    public class EasyBookDllReaderDTO
    {
        public int? ID { get; set; }
        public string? RfidCode { get; set; }
        public Guid? DeviceID { get; set; }
        public int? OpID { get; set; }
        public int? ReaderID { get; set; }
        public string? Name { get; set; }
        public string? AbisCode { get; set; }
        public string? SerialNumber { get; set; }
        public string? Email { get; set; }
    }
}
