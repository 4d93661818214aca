/*
 * Pairs a direction-type entity, which has an id, a name and the zones that use it, with a flat
 * copy. The copy's implicit conversions move only Id and Name in each direction, and null converts
 * to null.
 */
namespace Service.Models.AppDbContext;

public class AcsDirectionType
{
    public int Id { get; set; }
    public string Name { get; set; }
    public virtual ICollection<AcsZone> AcsZones { get; set; } = new List<AcsZone>();
}

public class AcsDirectionTypeAutoDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public static implicit operator AcsDirectionTypeAutoDTO(AcsDirectionType entity)
    {
        if (entity == null)
            return null;

        return new AcsDirectionTypeAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }
    /// <summary>
    /// An entity rebuilt from the copy starts with an empty AcsZones list, because the copy carries
    /// no zones.
    /// </summary>
    public static implicit operator AcsDirectionType(AcsDirectionTypeAutoDTO entity)
    {
        if (entity == null)
            return null;

        return new AcsDirectionType
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }
}
