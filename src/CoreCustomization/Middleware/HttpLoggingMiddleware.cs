/*
 * Records API calls through IHttpCallLogger. For each call it reads and masks the request body,
 * works out controller and action names, and opens a log entry. It then runs the rest of the
 * pipeline, masks and attaches the response body, and closes the entry. The response body comes
 * only from context.Items["ResponseBody"], which ResponseBufferingMiddleware fills after its own
 * inner pipeline returns, so that middleware must be registered after this one for bodies to
 * appear here. Skipped paths pass straight through with no entry. A failing request still closes
 * its entry, with no response body, before the exception moves on.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Service.CoreCustomization.Logging;

namespace Service.CoreCustomization.Middleware;

/// <summary>
/// Middleware for automatic HTTP call logging
/// </summary>
public class HttpLoggingMiddleware
{
    private readonly RequestDelegate _next;
    private readonly LoggingSettings _settings;
    private readonly ILogger<HttpLoggingMiddleware> _logger;

    public HttpLoggingMiddleware(
        RequestDelegate next,
        IOptions<LoggingSettings> settings,
        ILogger<HttpLoggingMiddleware> logger)
    {
        _next = next;
        // Settings are captured once, when the middleware is built, and reused for every request.
        _settings = settings.Value;
        _logger = logger;
    }

    /// <summary>
    /// IHttpCallLogger is an InvokeAsync parameter rather than a constructor argument, so
    /// UseMiddleware resolves it from the request's services on every call.
    /// </summary>
    public async Task InvokeAsync(HttpContext context, IHttpCallLogger httpCallLogger)
    {
        var request = context.Request;
        var path = request.Path.Value ?? "";

        // Skip certain paths (development files, static files, dev tools)
        if (ShouldSkipLogging(path))
        {
            await _next(context);
            return;
        }

        // Log request start
        _logger.LogDebug("Logging request: {Method} {Path}", request.Method, path);

        // Read request body ONLY if we have content
        string? requestBody = null;
        // ContentLength is null for chunked bodies, and null > 0 is false, so those bodies are
        // never read or logged.
        if (request.ContentLength > 0 && request.Body.CanRead)
        {
            // Setting Position throws on a request stream that cannot seek, which is the default
            // unless buffering was enabled earlier in the pipeline. The catch then leaves
            // requestBody null and the call is still logged.
            try
            {
                // Reset body stream
                request.Body.Position = 0;

                // leaveOpen keeps the request stream usable after the reader is disposed. Bytes
                // are always decoded as UTF-8, with byte order mark detection turned off.
                using (var reader = new System.IO.StreamReader(
                    request.Body,
                    System.Text.Encoding.UTF8,
                    detectEncodingFromByteOrderMarks: false,
                    bufferSize: 1024,
                    leaveOpen: true))
                {
                    requestBody = await reader.ReadToEndAsync();

                    // Apply data masking
                    requestBody = MaskSensitiveData(requestBody, _settings.MaskedFields);

                    // Reset body position for next middleware
                    request.Body.Position = 0;
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Cannot read request body");
                // Continue anyway - body might not be readable
            }
        }

        // Extract controller/action from path
        var (controllerName, actionName) = GetControllerAction(context, path);

        // Log the request start
        var requestUrl = $"{request.Scheme}://{request.Host}{request.Path}{request.QueryString}";
        // The returned id is the only link between this entry and the EndHttpCallAsync calls
        // below, on both the success and failure paths.
        var logId = await httpCallLogger.BeginHttpCallAsync(
            httpMethod: request.Method,
            requestUrl: requestUrl,
            requestBody: requestBody,
            controllerName: controllerName,
            actionName: actionName,
            cancellationToken: context.RequestAborted
        );

        _logger.LogDebug("Started log: {LogId}", logId);

        try
        {
            // Continue with the request
            await _next(context);

            // Try to get response body from context
            string? responseBody = null;
            // Only a string stored under this key is used. Any other value becomes null through
            // the as cast, and an empty string is passed on without masking.
            if (context.Items.TryGetValue("ResponseBody", out var loggedBody))
            {
                responseBody = loggedBody as string;
                if (!string.IsNullOrEmpty(responseBody))
                {
                    responseBody = MaskSensitiveData(responseBody, _settings.MaskedFields);
                    _logger.LogDebug("Got response body: {Length} chars", responseBody.Length);
                }
            }

            // Log the response end
            await httpCallLogger.EndHttpCallAsync(
                logId: logId,
                responseBody: responseBody,
                cancellationToken: context.RequestAborted
            );

            _logger.LogDebug("Completed log: {LogId}", logId);
        }
        catch (Exception ex)
        {
            // Log the error but don't break the request
            await httpCallLogger.EndHttpCallAsync(
                logId: logId,
                responseBody: null,
                cancellationToken: context.RequestAborted
            );
            _logger.LogError(ex, "Request failed, logged: {LogId}", logId);
            // throw; rethrows the original exception with its stack trace, so outer handlers still
            // see the failure after the entry is closed.
            throw;
        }
    }

    /// <summary>
    /// An empty path counts as skipped. The StartsWith checks are anchored at the root, so
    /// "/swaggerX" is skipped as well. The Contains checks match anywhere, so
    /// "/api/hotreload-config" is skipped too.
    /// </summary>
    private bool ShouldSkipLogging(string path)
    {
        if (string.IsNullOrEmpty(path))
            return true;

        // Skip development framework files and dev tools
        return path.StartsWith("/swagger", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/health", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/_framework", StringComparison.OrdinalIgnoreCase) ||
               path.StartsWith("/_vs", StringComparison.OrdinalIgnoreCase) ||
               path.Contains("browser-refresh", StringComparison.OrdinalIgnoreCase) ||
               path.Contains("hotreload", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Route values are used when both controller and action are present. Otherwise an /api/ or
    /// /api.svc/ path is parsed. Anything else yields ("Unknown", "Unknown").
    /// </summary>
    private (string controllerName, string actionName) GetControllerAction(HttpContext context, string path)
    {
        // Try to get from route data first (for attribute routing and Swagger)
        var routeData = context.GetRouteData();
        // Route values are empty until routing has matched an endpoint, and in that case the
        // lookup falls through to path parsing.
        if (routeData?.Values != null)
        {
            var controller = routeData.Values["controller"]?.ToString();
            var action = routeData.Values["action"]?.ToString();

            if (!string.IsNullOrEmpty(controller) && !string.IsNullOrEmpty(action))
            {
                // Controllers should end with "Controller", remove it
                if (controller.EndsWith("Controller", StringComparison.OrdinalIgnoreCase))
                {
                    // "Controller" is 10 characters, so "UsersController" (15) becomes "Users". A
                    // name that is exactly "Controller" becomes an empty string.
                    controller = controller.Substring(0, controller.Length - "Controller".Length);
                }
                return (controller, action);
            }
        }

        // Fallback: parse from path (for other scenarios)
        if (path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase) ||
            path.StartsWith("/api.svc/", StringComparison.OrdinalIgnoreCase))
        {
            try
            {
                var controllerPrefix = path.StartsWith("/api.svc/", StringComparison.OrdinalIgnoreCase) ? "/api.svc/" : "/api/";
                var pathWithoutApi = path.Substring(controllerPrefix.Length);
                // Empty segments are dropped. For example, "/api/orders/list" gives ("orders",
                // "list") and "/api.svc/ReportsController" gives ("Reports", "Index"). A bare
                // "/api/" leaves no parts and ends as Unknown.
                var parts = pathWithoutApi.Split('/', StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length >= 1)
                {
                    var controller = parts[0];
                    // Segments after the second are ignored, so "/api/orders/get/42" gives action
                    // "get".
                    var action = parts.Length >= 2 ? parts[1] : "Index";

                    // Remove query parameters
                    action = action.Split('?')[0];

                    // Controllers should end with "Controller", remove it
                    if (controller.EndsWith("Controller", StringComparison.OrdinalIgnoreCase))
                    {
                        controller = controller.Substring(0, controller.Length - "Controller".Length);
                    }

                    return (controller, action);
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Error parsing path for controller/action");
            }
        }

        // Return Unknown values
        return ("Unknown", "Unknown");
    }

    /// <summary>
    /// Each non-empty field runs two case-insensitive regex replacements over the running result.
    /// The JSON text {"Password" : "abc"} becomes "password":"***", written with the configured
    /// field's casing and no spaces; only quoted string values are matched. Form or query text
    /// "user=bob&amp;password=s3" becomes "user=bob&amp;password=***", because the match stops at
    /// the next &amp;.
    /// </summary>
    private static string MaskSensitiveData(string content, string[] maskedFields)
    {
        // Null or empty content, or a null or empty field list, returns the input unchanged.
        if (string.IsNullOrEmpty(content) || maskedFields == null || maskedFields.Length == 0)
            return content;

        var result = content;
        foreach (var field in maskedFields)
        {
            if (!string.IsNullOrEmpty(field))
            {
                // Mask JSON fields: "password": "value" → "password":"***"
                var jsonPattern = @"""" + field + @"""\s*:\s*""[^""]*""";
                var jsonReplacement = "\"" + field + "\":\"***\"";
                result = System.Text.RegularExpressions.Regex.Replace(
                    result,
                    jsonPattern,
                    jsonReplacement,
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase
                );

                // Mask URL-encoded fields: password=value → password=***
                var urlPattern = field + "=[^&]*";
                var urlReplacement = field + "=***";
                result = System.Text.RegularExpressions.Regex.Replace(
                    result,
                    urlPattern,
                    urlReplacement,
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase
                );
            }
        }
        return result;
    }
}

/// <summary>
/// Extension methods for adding the middleware
/// </summary>
public static class HttpLoggingMiddlewareExtensions
{
    /// <summary>
    /// Adds HTTP call logging middleware to the application pipeline
    /// </summary>
    public static IApplicationBuilder UseHttpLogging(this IApplicationBuilder app)
    {
        // Convention middleware is built once with next, options and logger from DI. Where this
        // call sits relative to UseResponseBuffering decides whether response bodies are logged.
        return app.UseMiddleware<HttpLoggingMiddleware>();
    }
}
