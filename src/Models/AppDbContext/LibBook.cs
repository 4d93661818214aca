/*
 * Holds one library item with code, name, authors, place, description and flags, tied to a library
 * by LibraryId. It also has single related BkBook and LibBooksCover objects and three lists that
 * start empty.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class LibBook
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string BookCode { get; set; }

    public string BookName { get; set; }

    public string AuthorsName { get; set; }

    public DateTime? DateUpdated { get; set; }

    /// <summary>
    /// An int rather than a bool, so it can hold values other than 0 and 1; the conversions copy it
    /// as is.
    /// </summary>
    public int IsBook { get; set; }

    public string BookPlace { get; set; }

    public Guid LibraryId { get; set; }

    public string Description { get; set; }

    public bool IsSpecial { get; set; }

    public int? StateId { get; set; }

    /// <summary>
    /// Single related objects, unlike the list properties below, and not carried by LibBookAutoDTO.
    /// </summary>
    public virtual BkBook BkBook { get; set; }
    
    public virtual LibBooksCover LibBooksCover { get; set; }

    /// <summary>
    /// These lists start empty, so callers can add or count without a null check.
    /// </summary>
    public virtual ICollection<BkHistory> BkHistories { get; set; } = new List<BkHistory>();

    public virtual LibLibrary Library { get; set; }

    public virtual ICollection<LibBookUserRating> LibBookUserRatings { get; set; } = new List<LibBookUserRating>();

    public virtual ICollection<MonBookShelvesStat> MonBookShelvesStats { get; set; } = new List<MonBookShelvesStat>();
}
