/*
 * Plain copy of a BkBook's BookId, DateCreated, StateId and CellId, convertible implicitly in both
 * directions, with null mapping to null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBookAutoDTO
{
    public int BookId { get; set; }

    public DateTime DateCreated { get; set; }

    public int StateId { get; set; }

    public Guid CellId { get; set; }

    public static implicit operator BkBookAutoDTO(BkBook entity)
    {
        if (entity == null) return null; else return new BkBookAutoDTO{BookId = entity.BookId, DateCreated = entity.DateCreated, StateId = entity.StateId, CellId = entity.CellId};
    }
    /// <summary>
    /// The entity built here has only these four properties set, and any other members it declares
    /// keep their defaults.
    /// </summary>
    public static implicit operator BkBook(BkBookAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBook{BookId = entity.BookId, DateCreated = entity.DateCreated, StateId = entity.StateId, CellId = entity.CellId};
    }
}
