/*
 * Records a book code per library with creation, last-update and optional check times plus a
 * checked flag.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBooksCache
{
    public string BookCode { get; set; } = null!;

    public Guid LibraryId { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime DateLastUpdate { get; set; }

    public DateTime? DateChecked { get; set; }

    public bool IsChecked { get; set; }

    public virtual LibLibrary Library { get; set; } = null!;
}
