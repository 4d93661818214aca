/*
 * Copies UpdVersion's four columns into a DTO and back through implicit operators that return null
 * for null and a new object otherwise.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class UpdVersionAutoDTO
{
    public int Id { get; set; }

    public string Version { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// The conversions copy IsCurrent as it is and do not compare it with other versions.
    /// </summary>
    public bool IsCurrent { get; set; }

    public static implicit operator UpdVersionAutoDTO?(UpdVersion? entity)
    {
        if (entity is null) return null;
        return new UpdVersionAutoDTO
        {
            Id = entity.Id,
            Version = entity.Version,
            DateCreated = entity.DateCreated,
            IsCurrent = entity.IsCurrent
        };
    }

    public static implicit operator UpdVersion?(UpdVersionAutoDTO? entity)
    {
        if (entity is null) return null;
        return new UpdVersion
        {
            Id = entity.Id,
            Version = entity.Version,
            DateCreated = entity.DateCreated,
            IsCurrent = entity.IsCurrent
        };
    }
}
