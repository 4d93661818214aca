/*
 * Flat copy of SkVendingBook's nine scalar columns with implicit conversions in both directions,
 * mapping null to null. Master and VendingStation are not copied, so an entity rebuilt from a DTO
 * has both navigations null and depends on MasterId and VendingStationId for its links.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkVendingBookAutoDTO
{
    public int Id { get; set; }

    /// <summary>
    /// This is the key to the station's SkSafekeeper row; the DTO keeps the entity's name for it
    /// rather than SafeKeeperId, which the other DTOs use.
    /// </summary>
    public Guid VendingStationId { get; set; }

    public int? CellNumber { get; set; }

    public string? BookCode { get; set; }

    public string? BookName { get; set; }

    public int MasterId { get; set; }

    public string? UserCode { get; set; }

    public DateTime DateIn { get; set; }

    public DateTime? DateOut { get; set; }

    public static implicit operator SkVendingBookAutoDTO?(SkVendingBook? entity)
    {
        if (entity is null) return null;
        return new SkVendingBookAutoDTO
        {
            Id = entity.Id,
            VendingStationId = entity.VendingStationId,
            CellNumber = entity.CellNumber,
            BookCode = entity.BookCode,
            BookName = entity.BookName,
            MasterId = entity.MasterId,
            UserCode = entity.UserCode,
            DateIn = entity.DateIn,
            DateOut = entity.DateOut
        };
    }

    public static implicit operator SkVendingBook?(SkVendingBookAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkVendingBook
        {
            Id = entity.Id,
            VendingStationId = entity.VendingStationId,
            CellNumber = entity.CellNumber,
            BookCode = entity.BookCode,
            BookName = entity.BookName,
            MasterId = entity.MasterId,
            UserCode = entity.UserCode,
            DateIn = entity.DateIn,
            DateOut = entity.DateOut
        };
    }
}
