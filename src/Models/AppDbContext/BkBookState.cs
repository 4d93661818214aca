/*
 * A named book state; BkBook rows refer to it by StateId.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class BkBookState
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<BkBook> BkBooks { get; set; } = new List<BkBook>();
}
