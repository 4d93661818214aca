/*
 * Copies SkReturn's seven scalar columns to and from a DTO through implicit conversions that map
 * null to null. SkReturnsBodies is not copied, so converting a DTO back yields a return with an
 * empty list of lines, whatever the stored return holds.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkReturnAutoDTO
{
    public int Id { get; set; }

    public Guid StationId { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// A null DateClosed stays null through both conversions rather than turning into a default
    /// DateTime.
    /// </summary>
    public DateTime? DateClosed { get; set; }

    public int CellNumber { get; set; }

    public int PatronId { get; set; }

    public int? MasterId { get; set; }

    public static implicit operator SkReturnAutoDTO?(SkReturn? entity)
    {
        if (entity is null) return null;
        return new SkReturnAutoDTO
        {
            Id = entity.Id,
            StationId = entity.StationId,
            DateCreated = entity.DateCreated,
            DateClosed = entity.DateClosed,
            CellNumber = entity.CellNumber,
            PatronId = entity.PatronId,
            MasterId = entity.MasterId
        };
    }

    public static implicit operator SkReturn?(SkReturnAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkReturn
        {
            Id = entity.Id,
            StationId = entity.StationId,
            DateCreated = entity.DateCreated,
            DateClosed = entity.DateClosed,
            CellNumber = entity.CellNumber,
            PatronId = entity.PatronId,
            MasterId = entity.MasterId
        };
    }
}
