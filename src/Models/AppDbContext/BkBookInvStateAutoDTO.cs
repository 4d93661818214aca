/*
 * Flat copy of an inventory state with implicit conversions both ways, so either type can be
 * assigned where the other is expected.
 */
namespace Service.Models.AppDbContext;

public class BkBookInvStateAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public static implicit operator BkBookInvStateAutoDTO(BkBookInvState entity)
    {
        if (entity is null) return null!;
        return new BkBookInvStateAutoDTO()
        {
            Id = entity.Id,
            Name = entity.Name,
        };
    }

    public static implicit operator BkBookInvState(BkBookInvStateAutoDTO entity)
    {
        // Converting back gives an entity whose history list is a new empty list, so no related
        // rows carry over.
        if (entity is null) return null!;
        return new BkBookInvState()
        {
            Id = entity.Id,
            Name = entity.Name,
        };
    }
}
