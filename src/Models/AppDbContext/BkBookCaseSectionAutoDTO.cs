/*
 * Holds a bookcase section's Id, Name, LibraryId and DateCreated, and converts implicitly to and
 * from BkBookCaseSection, passing null through as null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBookCaseSectionAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public Guid LibraryId { get; set; }

    public DateTime DateCreated { get; set; }

    public static implicit operator BkBookCaseSectionAutoDTO(BkBookCaseSection entity)
    {
        // Each conversion makes a new object, so later property changes on the DTO do not reach
        // the entity it came from.
        if (entity == null) return null; else return new BkBookCaseSectionAutoDTO{Id = entity.Id, Name = entity.Name, LibraryId = entity.LibraryId, DateCreated = entity.DateCreated};
    }
    public static implicit operator BkBookCaseSection(BkBookCaseSectionAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBookCaseSection{Id = entity.Id, Name = entity.Name, LibraryId = entity.LibraryId, DateCreated = entity.DateCreated};
    }
}
