/*
 * Carries an issued access token, a Guid refresh token and the refresh lifetime in seconds.
 */
using System;

namespace Service.Core.Models;

public class AuthPack
{
    public string AccessToken { get; set; }
    public Guid RefreshToken { get; set; }
    public long RefreshExpiresInSeconds { get; set; }
}
