/*
 * Ties one port of a reader to a zone and names the antenna on that port. The flat copy carries
 * the five scalar fields. Its implicit conversions copy them in each direction, give null for
 * null, and leave out the Reader and Zone navigations.
 */
namespace Service.Models.AppDbContext;

public class AcsReaderAntenna
{
    public int Id { get; set; }
    /// <summary>
    /// This is a port number on the reader given by ReaderId. AcsReadersType.PortsCount records how
    /// many ports a type has, but these classes do not compare the two.
    /// </summary>
    public int ReaderPortNumber { get; set; }
    public string Name { get; set; }
    public int ZoneId { get; set; }
    public int ReaderId { get; set; }
    public virtual AcsReader Reader { get; set; }
    public virtual AcsZone Zone { get; set; }
}

public class AcsReaderAntennaAutoDTO
{
    public int Id { get; set; }
    public int ReaderPortNumber { get; set; }
    public string Name { get; set; }
    public int ZoneId { get; set; }
    public int ReaderId { get; set; }
    public static implicit operator AcsReaderAntennaAutoDTO(AcsReaderAntenna entity)
    {
        if (entity == null)
            return null;

        return new AcsReaderAntennaAutoDTO
        {
            Id = entity.Id,
            ReaderPortNumber = entity.ReaderPortNumber,
            Name = entity.Name,
            ZoneId = entity.ZoneId,
            ReaderId = entity.ReaderId
        };
    }
    /// <summary>
    /// In the rebuilt antenna, Reader and Zone stay null, so ZoneId and ReaderId are its only
    /// links.
    /// </summary>
    public static implicit operator AcsReaderAntenna(AcsReaderAntennaAutoDTO entity)
    {
        if (entity == null)
            return null;

        return new AcsReaderAntenna
        {
            Id = entity.Id,
            ReaderPortNumber = entity.ReaderPortNumber,
            Name = entity.Name,
            ZoneId = entity.ZoneId,
            ReaderId = entity.ReaderId
        };
    }
}
