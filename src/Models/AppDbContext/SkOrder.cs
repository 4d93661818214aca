/*
 * Order placed against one safekeeper, identified by a string Number and tracked by a StateId that
 * points at an SkOrderState row. CellNumber, ReaderRfid, ReaderFio and the AuthLogin link are all
 * optional, and SkOrderBodies holds the order's lines, starting empty.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkOrder
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Number { get; set; } = null!;

    public int? CellNumber { get; set; }

    public string? ReaderRfid { get; set; }

    public int StateId { get; set; }

    public Guid SafeKeeperId { get; set; }

    public string? ReaderFio { get; set; }

    public int? LoginId { get; set; }

    public virtual AuthLogin? Login { get; set; }

    public virtual SkSafekeeper SafeKeeper { get; set; } = null!;

    public virtual SkOrderState State { get; set; } = null!;

    public virtual ICollection<SkOrderBody> SkOrderBodies { get; set; } = new List<SkOrderBody>();
}
