/*
 * Mirrors a BkBookCase, with implicit conversions both ways that copy its seven properties,
 * passing the IsDeleted flag and the Coordinates string through unchanged. A null source on either
 * side converts to null instead of a new object.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBookCaseAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public Guid LibraryId { get; set; }

    /// <summary>
    /// Copied like any other value, so the conversions do not filter out deleted cases.
    /// </summary>
    public bool IsDeleted { get; set; }

    public string Coordinates { get; set; } = null!;

    public int BookCaseSectionId { get; set; }

    public DateTime DateCreated { get; set; }

    public static implicit operator BkBookCaseAutoDTO(BkBookCase entity)
    {
        if (entity == null) return null; else return new BkBookCaseAutoDTO{Id = entity.Id, Name = entity.Name, LibraryId = entity.LibraryId, IsDeleted = entity.IsDeleted, Coordinates = entity.Coordinates, BookCaseSectionId = entity.BookCaseSectionId, DateCreated = entity.DateCreated};
    }
    public static implicit operator BkBookCase(BkBookCaseAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBookCase{Id = entity.Id, Name = entity.Name, LibraryId = entity.LibraryId, IsDeleted = entity.IsDeleted, Coordinates = entity.Coordinates, BookCaseSectionId = entity.BookCaseSectionId, DateCreated = entity.DateCreated};
    }
}
