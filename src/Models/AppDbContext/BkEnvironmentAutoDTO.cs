/*
 * Mirrors a BkEnvironment's Id, ColorId, LibraryId, Coordinates and DateCreated, with implicit
 * conversions both ways that copy them one to one and map null to null.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkEnvironmentAutoDTO
{
    public int Id { get; set; }

    public int ColorId { get; set; }

    public Guid LibraryId { get; set; }

    /// <summary>
    /// Carried as an opaque string; the conversions copy it without parsing it or checking its
    /// format.
    /// </summary>
    public string Coordinates { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public static implicit operator BkEnvironmentAutoDTO(BkEnvironment entity)
    {
        if (entity == null) return null; else return new BkEnvironmentAutoDTO{Id = entity.Id, ColorId = entity.ColorId, LibraryId = entity.LibraryId, Coordinates = entity.Coordinates, DateCreated = entity.DateCreated};
    }
    public static implicit operator BkEnvironment(BkEnvironmentAutoDTO entity)
    {
        if (entity == null) return null; else return new BkEnvironment{Id = entity.Id, ColorId = entity.ColorId, LibraryId = entity.LibraryId, Coordinates = entity.Coordinates, DateCreated = entity.DateCreated};
    }
}
