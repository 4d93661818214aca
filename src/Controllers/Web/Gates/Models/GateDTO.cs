/*
 * Request body for adding and editing anti-theft gates. Gate_Post ignores ID while Gate_Put sends
 * it, and the counter fields describe the gate's visitor counter.
 */
namespace Service.Controllers.Web.Gates.Models
{
    public class GateDTO
    {
        public Guid? ID { get; set; }
        public string? Name { get; set; }
        public string? IpAddress { get; set; }
        public int? IpPort { get; set; }
        public int? TypeID { get; set; }
        public int? ConfigTypeID { get; set; }
        public Guid? LibraryID { get; set; }
        public string? CounterName { get; set; }
        public string? CounterIpAddress { get; set; }
        public int? CounterIpPort { get; set; }
    }
}
