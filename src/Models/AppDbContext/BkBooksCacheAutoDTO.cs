/*
 * Holds one BkBooksCache entry with its string BookCode and LibraryId, and converts implicitly to
 * and from the entity by copying six properties. Null converts to null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBooksCacheAutoDTO
{
    public string BookCode { get; set; } = null!;

    public Guid LibraryId { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime DateLastUpdate { get; set; }

    /// <summary>
    /// Nullable, so a null DateChecked passes through both conversions unchanged whatever IsChecked
    /// holds; nothing here keeps the two values in step.
    /// </summary>
    public DateTime? DateChecked { get; set; }

    public bool IsChecked { get; set; }

    public static implicit operator BkBooksCacheAutoDTO(BkBooksCache entity)
    {
        if (entity == null) return null; else return new BkBooksCacheAutoDTO{BookCode = entity.BookCode, LibraryId = entity.LibraryId, DateCreated = entity.DateCreated, DateLastUpdate = entity.DateLastUpdate, DateChecked = entity.DateChecked, IsChecked = entity.IsChecked};
    }
    public static implicit operator BkBooksCache(BkBooksCacheAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBooksCache{BookCode = entity.BookCode, LibraryId = entity.LibraryId, DateCreated = entity.DateCreated, DateLastUpdate = entity.DateLastUpdate, DateChecked = entity.DateChecked, IsChecked = entity.IsChecked};
    }
}
