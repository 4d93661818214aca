/*
 * Defines an entrance that belongs to one library and has readers and zones, plus a flat copy
 * holding only Id, Name and LibraryId. The copy's implicit conversions copy those three values in
 * each direction and turn null into null.
 */
namespace Service.Models.AppDbContext;

public class AcsEntrance
{
    public int Id { get; set; }
    public string Name { get; set; }
    public Guid LibraryId { get; set; }
    public virtual LibLibrary Library { get; set; }
    public virtual ICollection<AcsReader> AcsReaders { get; set; } = new List<AcsReader>();
    public virtual ICollection<AcsZone> AcsZones { get; set; } = new List<AcsZone>();
}

public class AcsEntranceAutoDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public Guid LibraryId { get; set; }
    public static implicit operator AcsEntranceAutoDTO(AcsEntrance entity)
    {
        if (entity == null)
            return null;

        return new AcsEntranceAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name,
            LibraryId = entity.LibraryId
        };
    }
    public static implicit operator AcsEntrance(AcsEntranceAutoDTO entity)
    {
        if (entity == null)
            return null;

        // The rebuilt entrance has a null Library and empty reader and zone lists, so only
        // LibraryId links it to its library.
        return new AcsEntrance
        {
            Id = entity.Id,
            Name = entity.Name,
            LibraryId = entity.LibraryId
        };
    }
}
