/*
 * Carries only Id and Name of an SkEventType; the implicit operators map null to null, and
 * converting back gives an entity whose two history collections are new empty lists, not the
 * originals.
 */
namespace Service.Models.AppDbContext;

public partial class SkEventTypeAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public static implicit operator SkEventTypeAutoDTO?(SkEventType? entity)
    {
        if (entity is null) return null;
        return new SkEventTypeAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }

    public static implicit operator SkEventType?(SkEventTypeAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkEventType
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }
}
