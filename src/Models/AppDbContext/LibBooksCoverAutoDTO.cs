/*
 * Converts LibBooksCover to and from a flat DTO of BookId and Cover through implicit operators; a
 * null source maps to null, and the Book reference is not carried.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class LibBooksCoverAutoDTO
{
    public int BookId { get; set; }

    /// <summary>
    /// Both conversions copy the array reference, not its bytes, so the DTO and the entity share
    /// one buffer and an edit to any element shows in both.
    /// </summary>
    public byte[] Cover { get; set; }

	public static implicit operator LibBooksCoverAutoDTO(LibBooksCover entity)
    {
        if (entity == null)
            return null;
        return new LibBooksCoverAutoDTO
        {
            BookId = entity.BookId,
			Cover = entity.Cover,
        };
    }
	
	public static implicit operator LibBooksCover(LibBooksCoverAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new LibBooksCover
        {
            BookId = entity.BookId,
			Cover = entity.Cover,
        };
    }
}
