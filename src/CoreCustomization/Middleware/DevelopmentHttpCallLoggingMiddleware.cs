using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Service.CoreCustomization.Middleware;

/// <summary>
/// Middleware that logs HTTP calls with controller/action taken from route data, without reading the request body
/// </summary>
public class DevelopmentHttpCallLoggingMiddleware
{
    private readonly RequestDelegate _next;

    public DevelopmentHttpCallLoggingMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    public async Task InvokeAsync(HttpContext context, Logging.IHttpCallLogger logger)
    {
        var request = context.Request;
        // A null path becomes empty, which ShouldSkip treats as skipped.
        var path = request.Path.Value ?? "";

        // Skip static files, swagger, health checks, and development files
        if (ShouldSkip(path))
        {
            await _next(context);
            return;
        }

        // Get controller and action info from route data
        var routeData = context.GetRouteData();
        // Missing route values fall back to "Unknown". Unlike HttpLoggingMiddleware, the
        // "Controller" suffix is kept here.
        var controllerName = routeData?.Values["controller"]?.ToString() ?? "Unknown";
        var actionName = routeData?.Values["action"]?.ToString() ?? "Unknown";

        // Log the request
        var requestUrl = $"{request.Scheme}://{request.Host}{request.Path}{request.QueryString}";
        // The entry is opened before the rest of the pipeline runs. RequestAborted is passed, so a
        // client abort can cancel the logging call itself.
        var logId = await logger.BeginHttpCallAsync(
            httpMethod: request.Method,
            requestUrl: requestUrl,
            requestBody: null, // Development middleware doesn't read body to avoid stream issues
            controllerName: controllerName,
            actionName: actionName,
            cancellationToken: context.RequestAborted
        );

        // Continue with request; a failing request ends its call too, before the error goes on
        try
        {
            await _next(context);
        }
        catch
        {
            // CancellationToken.None lets the entry be closed even when the request was aborted,
            // before the exception is rethrown.
            await logger.EndHttpCallAsync(logId, null, CancellationToken.None);
            throw;
        }

        // Log the response asynchronously to avoid blocking the response
        _ = Task.Run(async () =>
        {
            // This runs unawaited after a successful request, so the response does not wait on it.
            // Its failures go only to the debug log.
            try
            {
                await logger.EndHttpCallAsync(logId, null, CancellationToken.None);
            }
            catch (Exception ex)
            {
                // Log but don't fail the request
                var log = context.RequestServices.GetRequiredService<ILogger<DevelopmentHttpCallLoggingMiddleware>>();
                log.LogDebug(ex, "Failed to log HTTP call end in development");
            }
        });
    }

    /// <summary>
    /// Prefixes are matched case-insensitively from the start of the path, so "/healthz" is skipped
    /// but "/api/health" is logged. "browser-refresh" and "hotreload" are matched anywhere in the
    /// path.
    /// </summary>
    private static bool ShouldSkip(string path)
    {
        if (string.IsNullOrEmpty(path))
            return true;

        // Skip development files and non-API requests
        return path.StartsWith("/swagger", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/health", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/_framework", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/_vs", StringComparison.OrdinalIgnoreCase) ||
               path.Contains("browser-refresh", StringComparison.OrdinalIgnoreCase) ||
               path.Contains("hotreload", StringComparison.OrdinalIgnoreCase);
    }
}
