/*
 * Mirrors a BkBookShelf's Id, Name, BookCaseId and DateCreated, with implicit conversions in both
 * directions; a null source gives null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBookShelfAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public int BookCaseId { get; set; }

    public DateTime DateCreated { get; set; }

    public static implicit operator BkBookShelfAutoDTO(BkBookShelf entity)
    {
        if (entity == null) return null; else return new BkBookShelfAutoDTO{Id = entity.Id, Name = entity.Name, BookCaseId = entity.BookCaseId, DateCreated = entity.DateCreated};
    }
    /// <summary>
    /// Only these four properties are set on the new entity, and any other members it declares keep
    /// their defaults.
    /// </summary>
    public static implicit operator BkBookShelf(BkBookShelfAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBookShelf{Id = entity.Id, Name = entity.Name, BookCaseId = entity.BookCaseId, DateCreated = entity.DateCreated};
    }
}
