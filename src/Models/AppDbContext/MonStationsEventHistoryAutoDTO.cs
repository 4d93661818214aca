/*
 * Scalar copy of MonStationsEventHistory with implicit conversions both ways; the Event and
 * Station navigations are not carried, and each conversion returns a new object, or null for null.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationsEventHistoryAutoDTO
{
    public int Id { get; set; }

    public Guid StationId { get; set; }

    public DateTime DateEvent { get; set; }

    public int EventId { get; set; }

    /// <summary>
    /// Declared without a question mark, yet conversion copies the entity's nullable Message as is,
    /// so it can hold null.
    /// </summary>
    public string Message { get; set; }

    public int? Count { get; set; }

    /// <summary>
    /// Same as Message: it may hold null copied from the entity.
    /// </summary>
    public string UserCode { get; set; }

    public int? PairId { get; set; }

    public static implicit operator MonStationsEventHistoryAutoDTO(MonStationsEventHistory entity)
    {
        if(entity == null) return null;

        return new MonStationsEventHistoryAutoDTO()
        {
            Id = entity.Id,
            StationId = entity.StationId,
            DateEvent = entity.DateEvent,
            EventId = entity.EventId,
            Message = entity.Message,
            Count = entity.Count,
            UserCode = entity.UserCode,
            PairId = entity.PairId
        };
    }

    public static implicit operator MonStationsEventHistory(MonStationsEventHistoryAutoDTO entity)
    {
        if(entity == null) return null;

        // The entity built here has null Event and Station; only EventId and StationId keep the
        // links.
        return new MonStationsEventHistory()
        {
            Id = entity.Id,
            StationId = entity.StationId,
            DateEvent = entity.DateEvent,
            EventId = entity.EventId,
            Message = entity.Message,
            Count = entity.Count,
            UserCode = entity.UserCode,
            PairId = entity.PairId
        };
    }
}
