/*
 * Places a library book into a storage cell with a state, keyed by BookId and linked to the book,
 * cell and state records.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBook
{
    public int BookId { get; set; }

    public DateTime DateCreated { get; set; }

    public int StateId { get; set; }

    public Guid CellId { get; set; }

    public virtual LibBook Book { get; set; } = null!;

    public virtual BkBookCell Cell { get; set; } = null!;

    public virtual BkBookState State { get; set; } = null!;
}
