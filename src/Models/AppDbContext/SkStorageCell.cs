/*
 * Record of a numbered cell at a safekeeper held for a reader; DateOpen is non-nullable, while
 * DateClose may be null.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkStorageCell
{
    public int Id { get; set; }

    public string ReaderRfid { get; set; } = null!;

    public int CellNo { get; set; }

    public Guid SafeKeeperId { get; set; }

    public DateTime DateOpen { get; set; }

    public DateTime? DateClose { get; set; }

    public string? ReaderFio { get; set; }

    public virtual SkSafekeeper SafeKeeper { get; set; } = null!;
}
