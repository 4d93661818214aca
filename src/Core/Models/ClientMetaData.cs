/*
 * Captures the caller's user agent, remote IP and requested host from an HttpContext; the
 * constructor leaves Fingerprint empty.
 */
using Microsoft.AspNetCore.Http;

namespace Service.Core.Models;

public class ClientMetaData
{
    public string UserAgent { get; set; } = string.Empty;
    public string Fingerprint { get; set; } = string.Empty;
    public string IP { get; set; } = string.Empty;
    public string Host { get; set; } = string.Empty;

    public ClientMetaData(HttpContext httpContext)
    {
        UserAgent = httpContext.Request.Headers.UserAgent;
        // A missing User-Agent header converts to a null string, which is replaced with "".
        if (UserAgent == null) UserAgent = "";

        IP = httpContext.Connection.RemoteIpAddress.ToString();
        Host = httpContext.Request.Host.Host;
    }
}
