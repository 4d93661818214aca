/*
 * A named inventory state that history entries point to through InvStateId.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class BkBookInvState
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<BkHistory> BkHistories { get; set; } = new List<BkHistory>();
}
