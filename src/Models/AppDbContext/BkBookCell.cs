/*
 * One numbered cell on a shelf, keyed by a Guid, holding the books placed in it and the history
 * entries that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class BkBookCell
{
    public Guid Id { get; set; }

    public int Number { get; set; }

    public int BookShelfId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual ICollection<BkBook> BkBooks { get; set; } = new List<BkBook>();

    public virtual ICollection<BkHistory> BkHistories { get; set; } = new List<BkHistory>();

    public virtual BkBookShelf BookShelf { get; set; } = null!;
}
