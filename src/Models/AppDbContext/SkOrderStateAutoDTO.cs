/*
 * Holds only Id and Name of an SkOrderState and converts implicitly both ways, null to null;
 * converting back gives a state with an empty SkOrders list rather than its orders.
 */
namespace Service.Models.AppDbContext;

public partial class SkOrderStateAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public static implicit operator SkOrderStateAutoDTO?(SkOrderState? entity)
    {
        if (entity is null) return null;
        return new SkOrderStateAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }

    public static implicit operator SkOrderState?(SkOrderStateAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkOrderState
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }
}
