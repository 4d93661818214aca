/*
 * Body of Rfid_Put, passed field by field to WebReaderRfidCodeSet.
 */
namespace Service.Controllers.Web.Librarian.Models;

public class PatronRfidDTO
{
    public int? PatronID { get; set; }

    public string RfidCode { get; set; }
}
