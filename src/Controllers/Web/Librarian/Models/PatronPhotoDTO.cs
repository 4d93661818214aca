/*
 * Body of Photo_Put; Photo defaults to an empty array when omitted.
 */
namespace Service.Controllers.Web.Librarian.Models;

public class PatronPhotoDTO
{
  public int? PatronID { get; set; }

  public byte[] Photo { get; set; } = [];
}
