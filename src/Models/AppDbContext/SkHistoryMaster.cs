/*
 * Event record for a master card at a safekeeper. Unlike SkHistory, it links to an SkMastersRfid
 * row by MasterRfidId and keeps a copied MasterRfidFio, and its CellNumber is nullable, so a row
 * may have no cell.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkHistoryMaster
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int? CellNumber { get; set; }

    public Guid SafeKeeperId { get; set; }

    public int EventTypeId { get; set; }

    public int MasterRfidId { get; set; }

    public string? MasterRfidFio { get; set; }

    public virtual SkEventType EventType { get; set; } = null!;

    public virtual SkMastersRfid MasterRfid { get; set; } = null!;

    public virtual SkSafekeeper SafeKeeper { get; set; } = null!;
}
