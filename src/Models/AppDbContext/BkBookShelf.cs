/*
 * A named shelf inside a bookcase, linked by BookCaseId and owning its cells; the cell list starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class BkBookShelf
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public int BookCaseId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual BkBookCase BookCase { get; set; } = null!;

    public virtual ICollection<BkBookCell> BkBookCells { get; set; } = new List<BkBookCell>();
}
