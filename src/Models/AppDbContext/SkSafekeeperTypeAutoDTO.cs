/*
 * Keeps only Id and Name of an SkSafekeeperType and converts implicitly in both directions,
 * returning null for null; an entity rebuilt from it has an empty SkSafekeepers list.
 */
namespace Service.Models.AppDbContext;

public partial class SkSafekeeperTypeAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public static implicit operator SkSafekeeperTypeAutoDTO?(SkSafekeeperType? entity)
    {
        if (entity is null) return null;
        return new SkSafekeeperTypeAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }

    public static implicit operator SkSafekeeperType?(SkSafekeeperTypeAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkSafekeeperType
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }
}
