/*
 * Request bodies for the access-control endpoints. They describe an entrance, the zones and RFID
 * readers tied to it by EntranceID, and reader antennas linked to a zone and a reader. ID is read
 * only by the PUT actions; the POST actions pass null instead.
 */
namespace Service.Controllers.Web.SKUD.Models;


public class EntranceDTO
{
    public int? ID { get; set; }
    public string Name { get; set; }
    public Guid? LibraryID { get; set; }
}



public class RfidReaderAntennaDTO
{
    public int? ID { get; set; }
    public int? ReaderPortNumber { get; set; }
    public string Name { get; set; }
    public int? ZoneID { get; set; }
    public int? ReaderID { get; set; }
}



public class RfidReaderDTO
{
    public int? ID { get; set; }
    public string Name { get; set; }
    public string IpAddress { get; set; }
    public int? IpPort { get; set; }
    public int? EntranceID { get; set; }
    public int? ReaderTypeID { get; set; }
}



public class ZoneDTO
{
    public int? ID { get; set; }
    public string Name { get; set; }
    public int? EntranceID { get; set; }
    public int? DirectionTypeID { get; set; }
}
