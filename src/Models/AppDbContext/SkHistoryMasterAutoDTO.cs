/*
 * Scalar copy of SkHistoryMaster with implicit conversions both ways; null converts to null, and
 * each non-null input yields a new object. The EventType, MasterRfid and SafeKeeper navigations
 * are dropped, so an entity made from a DTO has all three null and relies on its three foreign-key
 * properties.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkHistoryMasterAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Stays nullable on both sides, so a missing cell number survives the round trip as null
    /// rather than becoming 0.
    /// </summary>
    public int? CellNumber { get; set; }

    public Guid SafeKeeperId { get; set; }

    public int EventTypeId { get; set; }

    public int MasterRfidId { get; set; }

    public string? MasterRfidFio { get; set; }

    public static implicit operator SkHistoryMasterAutoDTO?(SkHistoryMaster? entity)
    {
        if (entity is null) return null;
        return new SkHistoryMasterAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            CellNumber = entity.CellNumber,
            SafeKeeperId = entity.SafeKeeperId,
            EventTypeId = entity.EventTypeId,
            MasterRfidId = entity.MasterRfidId,
            MasterRfidFio = entity.MasterRfidFio
        };
    }

    public static implicit operator SkHistoryMaster?(SkHistoryMasterAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkHistoryMaster
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            CellNumber = entity.CellNumber,
            SafeKeeperId = entity.SafeKeeperId,
            EventTypeId = entity.EventTypeId,
            MasterRfidId = entity.MasterRfidId,
            MasterRfidFio = entity.MasterRfidFio
        };
    }
}
