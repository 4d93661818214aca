/*
 * Scalar copy of Owner, with implicit conversions both ways that copy the nine fields into a new
 * object and return null for null input.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class OwnerAutoDTO
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Declared non-nullable here though Owner.Address allows null; conversion copies it as is, so
    /// it can still be null.
    /// </summary>
    public string Address { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public int Version { get; set; }

    public string? Ts1 { get; set; }

    public Guid InternalId { get; set; }

    public int? FirmId { get; set; }

    public bool IsUseEkp { get; set; }

    public static implicit operator OwnerAutoDTO(Owner entity)
    {
        if(entity == null) return null;

        return new OwnerAutoDTO()
        {
            Id = entity.Id,
            Name = entity.Name,
            Address = entity.Address,
            DateCreated = entity.DateCreated,
            Version = entity.Version,
            Ts1 = entity.Ts1,
            InternalId = entity.InternalId,
            FirmId = entity.FirmId,
            IsUseEkp = entity.IsUseEkp
        };
    }

    public static implicit operator Owner(OwnerAutoDTO entity)
    {
        if(entity == null) return null;

        // The new Owner has a null Internal and four empty collections; InternalId is the only
        // link kept to the Internal record.
        return new Owner()
        {
            Id = entity.Id,
            Name = entity.Name,
            Address = entity.Address,
            DateCreated = entity.DateCreated,
            Version = entity.Version,
            Ts1 = entity.Ts1,
            InternalId = entity.InternalId,
            FirmId = entity.FirmId,
            IsUseEkp = entity.IsUseEkp
        };
    }
}
