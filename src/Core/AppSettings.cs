/*
 * Holds the service's configurable options, each with a default used when configuration leaves it
 * unset. JwtMiddleware receives it through IOptions<AppSettings> and uses SecurityTokenSecret as
 * the symmetric key that incoming tokens are validated against.
 */
using Microsoft.Extensions.Options;
using System.Text.Json.Serialization;

namespace Service.Core;

public class AppSettings
{
    public bool IsUserActionsLoggingEnabled { get; set; } = false;
    public string RemoteServiceUrl { get; set; } = "https://adminserver.example";
    public bool UseLocalhostHttps { get; set; } = false;
    public string HttpsCertificateInstalledName { get; set; } = "";
    public string HttpsCertificatePwd { get; set; } = "";

    /// <summary>
    /// Without configuration the secret embeds a new Guid each time an AppSettings is constructed,
    /// so tokens signed under one process's default secret fail validation in another process or
    /// after a restart.
    /// </summary>
    public string SecurityTokenSecret { get; set; } = $"Random secret string {Guid.NewGuid()}";
    /// <summary>
    /// Lifetimes are in minutes; the access token lives 5 minutes by default, far shorter than
    /// either refresh lifetime.
    /// </summary>
    public int SecurityTokenExpirationTimeMinutes { get; set; } = 5;
    public int RefreshTokenExpirationTimeMinutes { get; set; } = 120;
    public int RefreshTokenExpirationTimeWhenRememberMinutes { get; set; } = 600;

    public bool IsMultipleSessionAllowed { get; set; } = true;
    public bool IsInvalidateOnChangeUserAgent { get; set; } = true;
    public bool IsInvalidateOnChangeFingerPrint { get; set; } = true;

    public int LoginInvalidCredentialsLimit { get; set; } = 0;
    public int LoginInvalidCredentialsTimeoutMinutes { get; set; } = 5;
    public int LoginInvalidCredentialsAllowExtraTryWhenLastSuccessForLastHours { get; set; } = 24;
    public bool LoginInvalidCredentialsBlockByHashEnabled { get; set; } = false;
    public string LoginSA { get; set; } = "sa";

    public LoginLogLevel LoginLogLevel { get; set; } = LoginLogLevel.None;  
    public bool LoginLogSensitiveDataEnabled { get; set; } = false; 

    public string AttachFilesPath { get; set; } = "AttachFiles";
    public string HostUrl { get; set; } = "http://*:8002";

    public string StaticPath { get; set; } = @"./wwwroot";
}
