/*
 * Copies SkStorageCell's seven scalar columns to and from a DTO through implicit operators that
 * map null to null. The SafeKeeper navigation is left out, so a rebuilt entity has SafeKeeper
 * null, and only SafeKeeperId ties it to its safekeeper.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkStorageCellAutoDTO
{
    public int Id { get; set; }

    public string ReaderRfid { get; set; } = null!;

    /// <summary>
    /// The property is CellNo here and on SkStorageCell, while the history, order and vending types
    /// use CellNumber; both operators copy CellNo to CellNo.
    /// </summary>
    public int CellNo { get; set; }

    public Guid SafeKeeperId { get; set; }

    public DateTime DateOpen { get; set; }

    public DateTime? DateClose { get; set; }

    public string? ReaderFio { get; set; }

    public static implicit operator SkStorageCellAutoDTO?(SkStorageCell? entity)
    {
        if (entity is null) return null;
        return new SkStorageCellAutoDTO
        {
            Id = entity.Id,
            ReaderRfid = entity.ReaderRfid,
            CellNo = entity.CellNo,
            SafeKeeperId = entity.SafeKeeperId,
            DateOpen = entity.DateOpen,
            DateClose = entity.DateClose,
            ReaderFio = entity.ReaderFio
        };
    }

    public static implicit operator SkStorageCell?(SkStorageCellAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkStorageCell
        {
            Id = entity.Id,
            ReaderRfid = entity.ReaderRfid,
            CellNo = entity.CellNo,
            SafeKeeperId = entity.SafeKeeperId,
            DateOpen = entity.DateOpen,
            DateClose = entity.DateClose,
            ReaderFio = entity.ReaderFio
        };
    }
}
