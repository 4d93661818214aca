/*
 * Flat copy of SkOrder's nine scalar properties with implicit conversions in both directions,
 * mapping null to null. Login, SafeKeeper, State and SkOrderBodies are not copied, so an entity
 * rebuilt from a DTO has Login, SafeKeeper and State null and an empty SkOrderBodies list even if
 * the stored order had lines; only the foreign keys survive.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkOrderAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Number { get; set; } = null!;

    public int? CellNumber { get; set; }

    public string? ReaderRfid { get; set; }

    public int StateId { get; set; }

    public Guid SafeKeeperId { get; set; }

    public string? ReaderFio { get; set; }

    /// <summary>
    /// LoginId stays null when the order has no login, and the optional Login navigation is not
    /// part of the DTO.
    /// </summary>
    public int? LoginId { get; set; }

    public static implicit operator SkOrderAutoDTO?(SkOrder? entity)
    {
        if (entity is null) return null;
        return new SkOrderAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Number = entity.Number,
            CellNumber = entity.CellNumber,
            ReaderRfid = entity.ReaderRfid,
            StateId = entity.StateId,
            SafeKeeperId = entity.SafeKeeperId,
            ReaderFio = entity.ReaderFio,
            LoginId = entity.LoginId
        };
    }

    public static implicit operator SkOrder?(SkOrderAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkOrder
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Number = entity.Number,
            CellNumber = entity.CellNumber,
            ReaderRfid = entity.ReaderRfid,
            StateId = entity.StateId,
            SafeKeeperId = entity.SafeKeeperId,
            ReaderFio = entity.ReaderFio,
            LoginId = entity.LoginId
        };
    }
}
