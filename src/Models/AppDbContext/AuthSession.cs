/*
 * Holds one login session record: the client's user agent, fingerprint and IP, a Guid refresh
 * token with a lifetime in minutes, and the owning login reached through LoginId and Login.
 */
using System;

namespace Service.Models.AppDbContext;

public class AuthSession
{
    public long Id { get; set; }

    public int LoginId { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime DateUpdated { get; set; }

    public string UserAgent { get; set; } = null!;

    public string Fingerprint { get; set; } = null!;

    public string Ip { get; set; } = null!;

    public Guid RefreshToken { get; set; }

    public int RefreshTokenExpirationTimeMinutes { get; set; }

    public virtual AuthLogin Login { get; set; } = null!;
}
