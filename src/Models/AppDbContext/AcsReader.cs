/*
 * Describes a reader at an entrance with a reader type, an optional address and port, an optional
 * last-update time, and its events and antennas. The flat copy keeps the seven scalar fields. Its
 * implicit conversions copy these fields in each direction and return null for null. They drop
 * Entrance, ReaderType and both collections.
 */
namespace Service.Models.AppDbContext;

public class AcsReader
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string IpAddress { get; set; }
    /// <summary>
    /// Nullable, so a reader may have no port; both conversions pass null through unchanged.
    /// </summary>
    public int? Port { get; set; }
    public int EntranceId { get; set; }
    public int ReaderTypeId { get; set; }
    /// <summary>
    /// Null means no update time is recorded; both conversions copy the DateTime value as is,
    /// including its Kind.
    /// </summary>
    public DateTime? LastUpdate { get; set; }
    public virtual AcsEntrance Entrance { get; set; }
    public virtual AcsReadersType ReaderType { get; set; }
    public virtual ICollection<AcsEventsHistory> AcsEventsHistories { get; set; } = new List<AcsEventsHistory>();
    public virtual ICollection<AcsReaderAntenna> AcsReaderAntennas { get; set; } = new List<AcsReaderAntenna>();
}

public class AcsReaderAutoDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string IpAddress { get; set; }
    public int? Port { get; set; }
    public int EntranceId { get; set; }
    public int ReaderTypeId { get; set; }
    public DateTime? LastUpdate { get; set; }
    public static implicit operator AcsReaderAutoDTO(AcsReader entity)
    {
        if (entity == null)
            return null;

        return new AcsReaderAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name,
            IpAddress = entity.IpAddress,
            Port = entity.Port,
            EntranceId = entity.EntranceId,
            ReaderTypeId = entity.ReaderTypeId,
            LastUpdate = entity.LastUpdate
        };
    }
    /// <summary>
    /// The rebuilt reader has a null Entrance and ReaderType and empty event and antenna lists, so
    /// only EntranceId and ReaderTypeId carry its links.
    /// </summary>
    public static implicit operator AcsReader(AcsReaderAutoDTO entity)
    {
        if (entity == null)
            return null;

        return new AcsReader
        {
            Id = entity.Id,
            Name = entity.Name,
            IpAddress = entity.IpAddress,
            Port = entity.Port,
            EntranceId = entity.EntranceId,
            ReaderTypeId = entity.ReaderTypeId,
            LastUpdate = entity.LastUpdate
        };
    }
}
