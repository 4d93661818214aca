using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Service.CoreCustomization.Middleware;

/// <summary>
/// Middleware that buffers responses to allow logging without affecting the response
/// </summary>
public class ResponseBufferingMiddleware
{
    private readonly RequestDelegate _next;

    public ResponseBufferingMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        var path = context.Request.Path.Value ?? "";

        // Skip development and system endpoints
        if (ShouldSkip(path))
        {
            await _next(context);
            return;
        }

        // The original stream is kept so it can be restored and receive the buffered bytes.
        var originalBody = context.Response.Body;
        try
        {
            // Check if response body is readable/writable
            if (!context.Response.Body.CanWrite)
            {
                await _next(context);
                return;
            }

            // Create a new buffer for response
            using var buffer = new System.IO.MemoryStream();
            // The inner pipeline writes into memory, so the whole response is held until it
            // completes.
            context.Response.Body = buffer;

            // Continue with request
            await _next(context);

            // Try to capture the response content safely
            string? responseBody = null;
            if (buffer.Length > 0 && buffer.CanRead)
            {
                // Reset buffer position for reading
                try
                {
                    buffer.Position = 0;
                    using var reader = new System.IO.StreamReader(buffer, System.Text.Encoding.UTF8, leaveOpen: true);
                    responseBody = await reader.ReadToEndAsync();
                    // HttpLoggingMiddleware reads this item. The bytes are decoded as UTF-8
                    // whatever the content type.
                    context.Items["ResponseBody"] = responseBody;
                }
                catch
                {
                    // Response might not be text-based or accessible, skip logging
                }
            }

            // Always copy buffer back to original body
            if (buffer.CanRead && originalBody.CanWrite)
            {
                // Reading moved the position to the end; without this reset, nothing would reach
                // the client.
                buffer.Position = 0;
                await buffer.CopyToAsync(originalBody);
            }
        }
        finally
        {
            // Always restore original body stream
            if (originalBody.CanWrite)
            {
                context.Response.Body = originalBody;
            }
        }
    }

    /// <summary>
    /// This skip list is narrower than the logging middlewares': swagger and health responses are
    /// still buffered.
    /// </summary>
    private static bool ShouldSkip(string path)
    {
        return string.IsNullOrEmpty(path) ||
               path.StartsWith("/_framework", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/_vs", StringComparison.OrdinalIgnoreCase) ||
               path.Contains("browser-refresh", StringComparison.OrdinalIgnoreCase) ||
               path.Contains("hotreload", StringComparison.OrdinalIgnoreCase);
    }
}

public static class ResponseBufferingMiddlewareExtensions
{
    public static IApplicationBuilder UseResponseBuffering(this IApplicationBuilder app)
    {
        return app.UseMiddleware<ResponseBufferingMiddleware>();
    }
}
