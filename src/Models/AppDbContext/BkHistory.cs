/*
 * One history entry tying a book to a cell and an inventory state at a time; the executor is
 * optional, so ExecutorId and Executor may be null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkHistory
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int BookId { get; set; }

    public int InvStateId { get; set; }

    public int? ExecutorId { get; set; }

    public Guid BookCellId { get; set; }

    public virtual LibBook Book { get; set; } = null!;

    public virtual BkBookCell BookCell { get; set; } = null!;

    public virtual AuthLogin? Executor { get; set; }

    public virtual BkBookInvState InvState { get; set; } = null!;
}
