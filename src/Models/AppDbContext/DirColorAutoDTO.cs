/*
 * Copies a colour entry's Id and ColorHtml string to and from the entity by implicit conversion; a
 * null source gives null.
 */
namespace Service.Models.AppDbContext;

public class DirColorAutoDTO
{
    public int Id { get; set; }

    public string ColorHtml { get; set; } = null!;

    public static implicit operator DirColorAutoDTO(DirColor entity)
    {
        if (entity is null) return null!;
        return new DirColorAutoDTO()
        {
            Id = entity.Id,
            ColorHtml = entity.ColorHtml,
        };
    }

    /// <summary>
    /// Strings are immutable, so sharing the ColorHtml reference lets neither object change the
    /// other's value.
    /// </summary>
    public static implicit operator DirColor(DirColorAutoDTO entity)
    {
        if (entity is null) return null!;
        return new DirColor()
        {
            Id = entity.Id,
            ColorHtml = entity.ColorHtml,
        };
    }
}
