/*
 * Copies all ten scalar columns of SkOrderBody into a DTO and back through implicit operators,
 * each returning null for null input and otherwise a new object. The Order navigation is not
 * copied, so a converted-back entity has Order null, and only OrderId links it to its order.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkOrderBodyAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string BookRfid { get; set; } = null!;

    public string? BookInfo { get; set; }

    /// <summary>
    /// Each flag and its date are copied independently; the conversions do not tie IsVerified to
    /// DateVerified or IsProcessed to DateProcessed, so whatever pairing the source holds passes
    /// through unchanged.
    /// </summary>
    public bool IsVerified { get; set; }

    public int OrderId { get; set; }

    public DateTime? DateVerified { get; set; }

    public bool IsProcessed { get; set; }

    public DateTime? DateProcessed { get; set; }

    public int? ModifierId { get; set; }

    public static implicit operator SkOrderBodyAutoDTO?(SkOrderBody? entity)
    {
        if (entity is null) return null;
        return new SkOrderBodyAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            BookRfid = entity.BookRfid,
            BookInfo = entity.BookInfo,
            IsVerified = entity.IsVerified,
            OrderId = entity.OrderId,
            DateVerified = entity.DateVerified,
            IsProcessed = entity.IsProcessed,
            DateProcessed = entity.DateProcessed,
            ModifierId = entity.ModifierId
        };
    }

    public static implicit operator SkOrderBody?(SkOrderBodyAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkOrderBody
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            BookRfid = entity.BookRfid,
            BookInfo = entity.BookInfo,
            IsVerified = entity.IsVerified,
            OrderId = entity.OrderId,
            DateVerified = entity.DateVerified,
            IsProcessed = entity.IsProcessed,
            DateProcessed = entity.DateProcessed,
            ModifierId = entity.ModifierId
        };
    }
}
