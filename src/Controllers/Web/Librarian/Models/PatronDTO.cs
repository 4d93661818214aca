/*
 * Patron fields bound from the Patron_Post and Patron_Put bodies and passed on unchanged.
 */
namespace Service.Controllers.Web.Librarian.Models;

public class PatronDTO
{
    public int ID { get; set; }

    public string Name { get; set; }

    public string AbisCode { get; set; }

    public string RfidCode { get; set; }

    public string SerialNumber { get; set; }

    public string Email { get; set; }
}
