/*
 * Carries a book state's Id and Name and converts implicitly to and from the entity, mapping null
 * to null.
 */
namespace Service.Models.AppDbContext;

public class BkBookStateAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public static implicit operator BkBookStateAutoDTO(BkBookState entity)
    {
        if (entity is null) return null!;
        return new BkBookStateAutoDTO()
        {
            Id = entity.Id,
            Name = entity.Name,
        };
    }

    /// <summary>
    /// The entity built here has an empty BkBooks list, even if the source state had books.
    /// </summary>
    public static implicit operator BkBookState(BkBookStateAutoDTO entity)
    {
        if (entity is null) return null!;
        return new BkBookState()
        {
            Id = entity.Id,
            Name = entity.Name,
        };
    }
}
