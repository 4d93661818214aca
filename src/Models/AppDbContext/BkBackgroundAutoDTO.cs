/*
 * Holds a library background image with its opacity, and converts implicitly to and from
 * BkBackground by copying all five properties. A null source converts to null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBackgroundAutoDTO
{
    public int Id { get; set; }

    /// <summary>
    /// The conversions assign this array by reference, so the DTO and the object built from it
    /// share the same bytes, and changing one's contents changes the other.
    /// </summary>
    public byte[] Background { get; set; } = null!;

    public double Opacity { get; set; }

    public Guid LibraryId { get; set; }

    public DateTime DateCreated { get; set; }

    public static implicit operator BkBackgroundAutoDTO(BkBackground entity)
    {
        if (entity == null) return null; else return new BkBackgroundAutoDTO{Id = entity.Id, Background = entity.Background, Opacity = entity.Opacity, LibraryId = entity.LibraryId, DateCreated = entity.DateCreated};
    }
    public static implicit operator BkBackground(BkBackgroundAutoDTO entity)
    {
        if (entity == null) return null; else return new BkBackground{Id = entity.Id, Background = entity.Background, Opacity = entity.Opacity, LibraryId = entity.LibraryId, DateCreated = entity.DateCreated};
    }
}
