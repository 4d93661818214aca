/*
 * Body for BooksCacheAddUpdate: a device GUID and one RFID code, both optional.
 */
namespace Service.Controllers.EasyBook_RFid.dll.Models
{
    public class EasyBookDllBookCacheDTO
    {
        public Guid? DeviceID { get; set; }
        public string? RfidCode { get; set; }
    }
}
