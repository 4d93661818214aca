/*
 * Copies Id, BookId and ReturnId of an SkReturnsBody into a DTO and back through implicit
 * operators; null converts to null. The Return navigation is dropped, so a rebuilt entity has
 * Return null and keeps only ReturnId.
 */
namespace Service.Models.AppDbContext;

public partial class SkReturnsBodyAutoDTO
{
    public int Id { get; set; }

    public string BookId { get; set; } = null!;

    public int ReturnId { get; set; }

    public static implicit operator SkReturnsBodyAutoDTO?(SkReturnsBody? entity)
    {
        if (entity is null) return null;
        return new SkReturnsBodyAutoDTO
        {
            Id = entity.Id,
            BookId = entity.BookId,
            ReturnId = entity.ReturnId
        };
    }

    public static implicit operator SkReturnsBody?(SkReturnsBodyAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkReturnsBody
        {
            Id = entity.Id,
            BookId = entity.BookId,
            ReturnId = entity.ReturnId
        };
    }
}
