/*
 * Groups bookcases into a named section of a library; the case list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class BkBookCaseSection
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public Guid LibraryId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual ICollection<BkBookCase> BkBookCases { get; set; } = new List<BkBookCase>();

    public virtual LibLibrary Library { get; set; } = null!;
}
