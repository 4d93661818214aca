/*
 * One event logged against a station: the time, an EventId tied to an event record, and an
 * optional message, count, user code and pair id.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class MonStationsEventHistory
{
    public int Id { get; set; }

    public Guid StationId { get; set; }

    public DateTime DateEvent { get; set; }

    public int EventId { get; set; }

    public string? Message { get; set; }

    public int? Count { get; set; }

    public string? UserCode { get; set; }

    public int? PairId { get; set; }

    public virtual MonEvent Event { get; set; } = null!;

    public virtual MonStation Station { get; set; } = null!;
}
