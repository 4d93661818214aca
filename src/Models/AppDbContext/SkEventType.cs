/*
 * Lookup row of a named event type; history and master-history rows point at it, and both
 * collections start empty rather than null.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkEventType
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<SkHistory> SkHistories { get; set; } = new List<SkHistory>();

    public virtual ICollection<SkHistoryMaster> SkHistoryMasters { get; set; } = new List<SkHistoryMaster>();
}
