/*
 * Represents a BkBookCell with a Guid Id, its Number and its BookShelfId. It converts implicitly
 * both ways by copying those four values, and null stays null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBookCellAutoDTO
{
    public Guid Id { get; set; }

    public int Number { get; set; }

    public int BookShelfId { get; set; }

    public DateTime DateCreated { get; set; }

    public static implicit operator BkBookCellAutoDTO(BkBookCell entity)
    {
        if (entity == null) return null; else return new BkBookCellAutoDTO{Id = entity.Id, Number = entity.Number, BookShelfId = entity.BookShelfId, DateCreated = entity.DateCreated};
    }
    /// <summary>
    /// Id is copied, not generated, so the resulting entity keeps the DTO's Guid.
    /// </summary>
    public static implicit operator BkBookCell(BkBookCellAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBookCell{Id = entity.Id, Number = entity.Number, BookShelfId = entity.BookShelfId, DateCreated = entity.DateCreated};
    }
}
