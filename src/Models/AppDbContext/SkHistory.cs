/*
 * Record of one event at a numbered cell of a safekeeper, naming its event type and storing
 * ReaderRfid and ReaderFio as text instead of a key to a reader row.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkHistory
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int CellNumber { get; set; }

    public Guid SafeKeeperId { get; set; }

    public int EventTypeId { get; set; }

    public string ReaderRfid { get; set; } = null!;

    public string? ReaderFio { get; set; }

    public virtual SkEventType EventType { get; set; } = null!;

    public virtual SkSafekeeper SafeKeeper { get; set; } = null!;
}
