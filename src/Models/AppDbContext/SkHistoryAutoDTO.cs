/*
 * Mirrors SkHistory's seven scalar columns and converts implicitly in both directions, returning
 * null for null input. The EventType and SafeKeeper navigations are not copied, so an entity
 * rebuilt from the DTO carries only the foreign keys EventTypeId and SafeKeeperId, and its
 * navigation properties are null.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkHistoryAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int CellNumber { get; set; }

    public Guid SafeKeeperId { get; set; }

    public int EventTypeId { get; set; }

    /// <summary>
    /// `null!` only quiets the compiler; both conversions copy whatever is present here, null
    /// included.
    /// </summary>
    public string ReaderRfid { get; set; } = null!;

    public string? ReaderFio { get; set; }

    public static implicit operator SkHistoryAutoDTO?(SkHistory? entity)
    {
        if (entity is null) return null;
        return new SkHistoryAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            CellNumber = entity.CellNumber,
            SafeKeeperId = entity.SafeKeeperId,
            EventTypeId = entity.EventTypeId,
            ReaderRfid = entity.ReaderRfid,
            ReaderFio = entity.ReaderFio
        };
    }

    public static implicit operator SkHistory?(SkHistoryAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkHistory
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            CellNumber = entity.CellNumber,
            SafeKeeperId = entity.SafeKeeperId,
            EventTypeId = entity.EventTypeId,
            ReaderRfid = entity.ReaderRfid,
            ReaderFio = entity.ReaderFio
        };
    }
}
