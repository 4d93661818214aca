/*
 * Middleware that first copies the whole request body into context.Items and rewinds the stream so
 * later readers still see it. It then takes a bearer token from the Authorization header, or from
 * the access_token query value on WebSocket requests. A token longer than 10 characters is checked
 * against the configured secret, and on success UserService builds a user context and attaches it
 * to the request. Any validation error is swallowed, so the request continues without a user, and
 * the next middleware is always called.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Extensions.Options;
using System.IdentityModel.Tokens.Jwt;
using System.Text;
using Service.Core.Storage;

namespace Service.Core;

public class JwtTokenUser
{
    public int Id;
    public string Login;
}

public class JwtMiddleware
{
    private readonly RequestDelegate _next;
    private readonly AppSettings _appSettings;

    public JwtMiddleware(RequestDelegate next, IOptions<AppSettings> appSettings)
    {
        _next = next;
        _appSettings = appSettings.Value;
    }

    public async Task Invoke(HttpContext context, UserService userService)
    {
        // Buffering makes the body seekable; without it, resetting Position would fail on the raw
        // request stream.
        context.Request.EnableBuffering();
        context.Request.Body.Position = 0;
        
        using var reader = new StreamReader(context.Request.Body, leaveOpen: true);
        var body = await reader.ReadToEndAsync();
        
        // Rewinds again after reading so model binding downstream reads the body from its start.
        context.Request.Body.Position = 0;
        
        context.Items["BufferedRequestBody"] = body;
        
        // Takes the last space-separated part, so both "Bearer x" and a bare token work; a WebSocket,
        // which a browser opens without headers, may bring its token as access_token.
        var token = context.Request.Headers["Authorization"].FirstOrDefault()?.Split(" ").Last()
            ?? (context.WebSockets.IsWebSocketRequest ? context.Request.Query["access_token"].FirstOrDefault() : null);

        if (token != null && token.Length > 10)
            AttachUserToContext(context, userService, token);

        await _next(context);
    }

    private void AttachUserToContext(HttpContext httpContext, UserService userService, string token)
    {
        // An expired, malformed or wrongly signed token throws here, and the empty catch leaves
        // the request anonymous instead of failing it.
        try
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            // The secret's ASCII bytes form the symmetric key, so the issuing side must sign with
            // the same bytes.
            var key = Encoding.ASCII.GetBytes(_appSettings.SecurityTokenSecret);

            // Only the signature and lifetime are checked, since issuer and audience checks are
            // off; a zero ClockSkew removes the default five-minute tolerance, so a token is
            // rejected the moment it expires.
            tokenHandler.ValidateToken(token, new TokenValidationParameters
            {
                ValidateIssuerSigningKey = true,
                IssuerSigningKey = new SymmetricSecurityKey(key),
                ValidateIssuer = false,
                ValidateAudience = false,

                ClockSkew = TimeSpan.Zero
            }, out SecurityToken validatedToken);

            var jwtToken = (JwtSecurityToken)validatedToken;
            var userContext = userService.GetUserContext(jwtToken);
            UserService.UserContextAttach(httpContext, userContext);
        }
        catch
        {
        }
    }
}
