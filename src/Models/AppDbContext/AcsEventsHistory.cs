/*
 * Records one reader event: its time, the RFID code and client name, and the reader and port that
 * produced it. The flat copy repeats all six scalar fields, and its implicit conversions copy
 * every one of them in each direction and give null for null. Only the Reader navigation is left
 * out.
 */
namespace Service.Models.AppDbContext;

public class AcsEventsHistory
{
    public int Id { get; set; }
    public DateTime EventDate { get; set; }
    public string RfidCode { get; set; }
    public string ClientName { get; set; }
    public int ReaderId { get; set; }
    /// <summary>
    /// The port is kept as a plain number next to ReaderId, and the record has no reference to an
    /// AcsReaderAntenna row.
    /// </summary>
    public int ReaderPortNumber { get; set; }
    public virtual AcsReader Reader { get; set; }
}

public class AcsEventsHistoryAutoDTO
{
    public int Id { get; set; }
    public DateTime EventDate { get; set; }
    public string RfidCode { get; set; }
    public string ClientName { get; set; }
    public int ReaderId { get; set; }
    public int ReaderPortNumber { get; set; }
    public static implicit operator AcsEventsHistoryAutoDTO(AcsEventsHistory entity)
    {
        if (entity == null)
            return null;

        return new AcsEventsHistoryAutoDTO
        {
            Id = entity.Id,
            EventDate = entity.EventDate,
            RfidCode = entity.RfidCode,
            ClientName = entity.ClientName,
            ReaderId = entity.ReaderId,
            ReaderPortNumber = entity.ReaderPortNumber
        };
    }
    /// <summary>
    /// An event rebuilt from the copy has a null Reader, so ReaderId is its only link to the
    /// reader.
    /// </summary>
    public static implicit operator AcsEventsHistory(AcsEventsHistoryAutoDTO entity)
    {
        if (entity == null)
            return null;

        return new AcsEventsHistory
        {
            Id = entity.Id,
            EventDate = entity.EventDate,
            RfidCode = entity.RfidCode,
            ClientName = entity.ClientName,
            ReaderId = entity.ReaderId,
            ReaderPortNumber = entity.ReaderPortNumber
        };
    }
}
