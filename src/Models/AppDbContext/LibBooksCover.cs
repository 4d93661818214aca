/*
 * Holds one cover image as bytes for one LibBook, keyed by BookId.
 */
namespace Service.Models.AppDbContext;

public partial class LibBooksCover
{
    public int BookId { get; set; }

    public byte[] Cover { get; set; }

    public virtual LibBook Book { get; set; }
}
