/*
 * Holds a reader type's name and port count together with the readers of that type. It also has a
 * flat copy whose implicit conversions copy Id, Name and PortsCount in each direction and map null
 * to null.
 */
namespace Service.Models.AppDbContext;

public class AcsReadersType
{
    public int Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// A plain integer with no range check in these classes, so zero or negative counts pass
    /// through both conversions unchanged.
    /// </summary>
    public int PortsCount { get; set; }
    public virtual ICollection<AcsReader> AcsReaders { get; set; } = new List<AcsReader>();
}

public class AcsReadersTypeAutoDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int PortsCount { get; set; }
    public static implicit operator AcsReadersTypeAutoDTO(AcsReadersType entity)
    {
        if (entity == null)
            return null;

        return new AcsReadersTypeAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name,
            PortsCount = entity.PortsCount
        };
    }
    public static implicit operator AcsReadersType(AcsReadersTypeAutoDTO entity)
    {
        if (entity == null)
            return null;

        return new AcsReadersType
        {
            Id = entity.Id,
            Name = entity.Name,
            PortsCount = entity.PortsCount
        };
    }
}
