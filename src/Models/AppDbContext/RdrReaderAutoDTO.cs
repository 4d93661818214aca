/*
 * Flat copy of an RdrReader row that holds only its scalar columns, with implicit conversions in
 * both directions so either type can be assigned where the other is expected. Each conversion
 * turns null into null and otherwise builds a new object, copying the twelve properties one by
 * one.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class RdrReaderAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// `= null!` only quiets the nullable warning; a DTO built by an initializer that skips Name
    /// still holds null here, and the conversions pass that null on.
    /// </summary>
    public string Name { get; set; } = null!;

    public string? AbisCode { get; set; }

    public string RfidCode { get; set; } = null!;

    public string? SerialNumber { get; set; }

    public string? Email { get; set; }

    public int? LangId { get; set; }

    public int? FontsizeId { get; set; }

    public bool IsRfidCodeValid { get; set; }

    public Guid? OwnerId { get; set; }

    public string? Comment { get; set; }

    /// <summary>
    /// Only the listed properties are copied, so a column added to RdrReader is lost in both
    /// directions until it is also added to this class and to both initializers.
    /// </summary>
    public static implicit operator RdrReaderAutoDTO?(RdrReader? entity)
    {
        if (entity is null) return null;
        return new RdrReaderAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Name = entity.Name,
            AbisCode = entity.AbisCode,
            RfidCode = entity.RfidCode,
            SerialNumber = entity.SerialNumber,
            Email = entity.Email,
            LangId = entity.LangId,
            FontsizeId = entity.FontsizeId,
            IsRfidCodeValid = entity.IsRfidCodeValid,
            OwnerId = entity.OwnerId,
            Comment = entity.Comment
        };
    }

    public static implicit operator RdrReader?(RdrReaderAutoDTO? entity)
    {
        if (entity is null) return null;
        return new RdrReader
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Name = entity.Name,
            AbisCode = entity.AbisCode,
            RfidCode = entity.RfidCode,
            SerialNumber = entity.SerialNumber,
            Email = entity.Email,
            LangId = entity.LangId,
            FontsizeId = entity.FontsizeId,
            IsRfidCodeValid = entity.IsRfidCodeValid,
            OwnerId = entity.OwnerId,
            Comment = entity.Comment
        };
    }
}
