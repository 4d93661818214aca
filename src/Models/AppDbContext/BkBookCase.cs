/*
 * Describes a bookcase in a library: its name, coordinates string, section, deleted flag and the
 * shelves it holds.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class BkBookCase
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public Guid LibraryId { get; set; }

    public bool IsDeleted { get; set; }

    public string Coordinates { get; set; } = null!;

    public int BookCaseSectionId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual BkBookCaseSection BookCaseSection { get; set; } = null!;

    /// <summary>
    /// Starts as an empty list, so shelves can be added to a new case without a null check.
    /// </summary>
    public virtual ICollection<BkBookShelf> BkBookShelves { get; set; } = new List<BkBookShelf>();

    public virtual LibLibrary Library { get; set; } = null!;
}
