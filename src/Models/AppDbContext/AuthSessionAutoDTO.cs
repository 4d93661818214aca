/*
 * Mirrors an AuthSession row as a plain object, with implicit conversions both ways that copy its
 * nine properties one to one. Assigning either type to the other builds a fresh instance, and a
 * null source yields null rather than an empty object.
 */
using System;

namespace Service.Models.AppDbContext;

public class AuthSessionAutoDTO
{
    public long Id { get; set; }

    public int LoginId { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime DateUpdated { get; set; }

    /// <summary>
    /// The null! initializers only silence nullable warnings, so these strings stay null on a newly
    /// constructed DTO until a caller or a conversion assigns them.
    /// </summary>
    public string UserAgent { get; set; } = null!;

    public string Fingerprint { get; set; } = null!;

    public string Ip { get; set; } = null!;

    public Guid RefreshToken { get; set; }

    /// <summary>
    /// Copied as a bare minute count; nothing here checks its range or works out an expiry time
    /// from the dates.
    /// </summary>
    public int RefreshTokenExpirationTimeMinutes { get; set; }

    public static implicit operator AuthSessionAutoDTO(AuthSession entity)
    {
        if (entity == null) return null; else return new AuthSessionAutoDTO{Id = entity.Id, LoginId = entity.LoginId, DateCreated = entity.DateCreated, DateUpdated = entity.DateUpdated, UserAgent = entity.UserAgent, Fingerprint = entity.Fingerprint, Ip = entity.Ip, RefreshToken = entity.RefreshToken, RefreshTokenExpirationTimeMinutes = entity.RefreshTokenExpirationTimeMinutes};
    }
    public static implicit operator AuthSession(AuthSessionAutoDTO entity)
    {
        if (entity == null) return null; else return new AuthSession{Id = entity.Id, LoginId = entity.LoginId, DateCreated = entity.DateCreated, DateUpdated = entity.DateUpdated, UserAgent = entity.UserAgent, Fingerprint = entity.Fingerprint, Ip = entity.Ip, RefreshToken = entity.RefreshToken, RefreshTokenExpirationTimeMinutes = entity.RefreshTokenExpirationTimeMinutes};
    }
}
