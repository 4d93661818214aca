/*
 * Body for the device routes. DeviceID is a string here, and the three counters feed
 * DeviceDataAdd.
 */
namespace Service.Controllers.EasyBook_RFid.dll.Models
{
    public class EasyBookDllDeviceDTO
    {
        public string? DeviceID { get; set; }
        public int? SoftOnlineCount { get; set; }
        public int? DeviceOKCount { get; set; }
        public int? DeviceErrorCount { get; set; }
    }
}
