/*
 * Link row pairing one SkMastersRfid with one SkSafekeeper, with no Id of its own, plus a
 * DateCreated value.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkSafekeepersMastersRfid
{
    public int MasterRfidId { get; set; }

    public Guid SafeKeeperId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual SkMastersRfid MasterRfid { get; set; } = null!;

    public virtual SkSafekeeper SafeKeeper { get; set; } = null!;
}
