/*
 * Serves import progress over WebSockets at /ws/import/{taskId}, and passes every other request
 * on. It checks that the last path segment is a GUID and that a token and user context are
 * present, then accepts the socket. The socket loop polls the Librarian ImportProgressStore every
 * 500 ms and sends a JSON text message whenever Progress changes or the import completes. It keeps
 * one receive pending to notice a client Close. The loop ends on completion, on client close or on
 * any error, and a socket still open at that point is closed with EndpointUnavailable.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Service.Core.Storage;

namespace Service.CoreCustomization.Middleware;

// Progress model for broadcasting
public class ImportProgressDTO
{
    public int Progress { get; set; }
    public int Total { get; set; }
    public int Added { get; set; }
    public int Updated { get; set; }
    public bool Completed { get; set; }
}

// In-memory progress store by task id
public static class ImportProgressStore
{
    /// <summary>
    /// Static and shared by every request and thread; ConcurrentDictionary lets writers and readers
    /// run without locks. Entries stay until Remove is called.
    /// </summary>
    private static readonly ConcurrentDictionary<string, ImportProgressDTO> _store = new ConcurrentDictionary<string, ImportProgressDTO>();

    public static void Set(string taskId, ImportProgressDTO dto)
    {
        // The indexer adds or replaces, so the last Set for a task id wins.
        _store[taskId] = dto;
    }

    public static ImportProgressDTO Get(string taskId)
    {
        // An unknown task id leaves dto null, so callers must check for null.
        _store.TryGetValue(taskId, out var dto);
        return dto;
    }

    public static void Remove(string taskId)
    {
        // Removing an id that is not present does nothing.
        _store.TryRemove(taskId, out _);
    }
}

// WebSocket middleware for import progress
public class WebSocketImportMiddleware
{
    private readonly RequestDelegate _next;
    private readonly ILogger<WebSocketImportMiddleware> _logger;

    // Track last activity for each task
    private static readonly ConcurrentDictionary<string, DateTime> _lastActivity = new ConcurrentDictionary<string, DateTime>();

    public WebSocketImportMiddleware(RequestDelegate next, ILogger<WebSocketImportMiddleware> logger)
    {
        _next = next;
        _logger = logger;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        // StartsWithSegments matches "/ws/import" and "/ws/import/..." but not "/ws/imports". A
        // plain HTTP request to this path goes on to _next.
        if (context.Request.Path.StartsWithSegments("/ws/import") && context.WebSockets.IsWebSocketRequest)
        {
            await HandleWebSocketImportAsync(context);
        }
        else
        {
            await _next(context);
        }
    }

    private async Task HandleWebSocketImportAsync(HttpContext context)
    {
        _logger.LogInformation("WebSocket import request received");

        // Extract taskId from URL path segments
        var pathSegments = context.Request.Path.Value?.Split('/');
        // Only the last segment is used. "/ws/import/{guid}" yields the GUID, while "/ws/import/"
        // yields an empty string and gets a 400.
        var taskId = pathSegments?.LastOrDefault();

        if (string.IsNullOrEmpty(taskId) || !Guid.TryParse(taskId, out _))
        {
            _logger.LogWarning("Invalid task ID: {TaskId}", taskId);
            context.Response.StatusCode = 400;
            await context.Response.WriteAsync("Invalid task ID format");
            return;
        }

        // Validate authorization header or query parameter
        if (!await ValidateAuthorizationAsync(context))
        {
            _logger.LogWarning("Unauthorized WebSocket connection attempt");
            context.Response.StatusCode = 401;
            // No body is written for 401, unlike the 400 above.
            return;
        }

        try
        {
            // Accepting only after validation lets rejected requests get a plain HTTP status. The
            // using block disposes the socket once the progress loop returns.
            using (var webSocket = await context.WebSockets.AcceptWebSocketAsync())
            {
                _logger.LogInformation("WebSocket accepted for task {TaskId}", taskId);
                await ProcessImportProgressAsync(webSocket, taskId);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error processing WebSocket connection for task {TaskId}", taskId);
            // HasStarted becomes true once the handshake response is sent, so the 500 applies only
            // to failures before the socket is accepted.
            if (!context.Response.HasStarted)
            {
                context.Response.StatusCode = 500;
            }
        }
    }

    /// <summary>
    /// Never throws: any exception is logged and treated as unauthorized.
    /// </summary>
    private async Task<bool> ValidateAuthorizationAsync(HttpContext context)
    {
        try
        {
            // Try to get token from Authorization header
            var authHeader = context.Request.Headers["Authorization"].FirstOrDefault();
            // Replace removes "Bearer " wherever it appears and is case-sensitive, so "Bearer "
            // alone becomes empty and falls back to the query string.
            var token = authHeader?.Replace("Bearer ", "");

            // If no token in header, try query parameter
            if (string.IsNullOrEmpty(token))
            {
                // Browser WebSocket clients cannot set custom headers on the handshake, so
                // access_token in the query is the other accepted source.
                token = context.Request.Query["access_token"].FirstOrDefault();
            }

            // The token string is only tested for presence here; the decision rests on the user
            // context lookup below.
            if (string.IsNullOrEmpty(token))
            {
                _logger.LogWarning("No authorization token provided");
                return false;
            }

            // JwtMiddleware, which runs first, attached the user only for a valid token (the header's,
            // or a socket's access_token).
            return UserService.UserContextRead(context) != null;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error validating authorization token");
            return false;
        }
    }

    private async Task ProcessImportProgressAsync(WebSocket webSocket, string taskId)
    {
        // Received data is never inspected beyond its message type, so 4 KB only sets how much one
        // receive can take.
        var buffer = new byte[1024 * 4];
        // Starting at -1 makes the first snapshot differ even at Progress 0, so it is always sent.
        int lastProgress = -1;
        DateTime lastActivity = DateTime.UtcNow;
        // A receive stays pending between polls, so a client that only listens still gets every
        // update.
        Task<WebSocketReceiveResult> receive = null;

        // Track last activity for this task
        _lastActivity[taskId] = lastActivity;

        try
        {
            while (webSocket.State == WebSocketState.Open)
            {
                try
                {
                    // Update last activity whenever we're still processing
                    _lastActivity[taskId] = DateTime.UtcNow;
                    var dto = Service.Controllers.Web.Librarian.Models.ImportProgressStore.Get(taskId);

                    // No entry yet means nothing is sent and polling continues. Changes to Added,
                    // Updated or Total alone, with Progress unchanged, are not sent until Progress
                    // moves.
                    if (dto != null && (dto.Progress != lastProgress || dto.Completed))
                    {
                        // Integer truncation applies: for example, 37 of 120 is 30.83, which is
                        // sent as 30. A Total of 0 gives 0 instead of dividing by zero.
                        var percentComplete = dto.Total > 0 ? (int)((double)dto.Progress / dto.Total * 100) : 0;
                        // JsonSerializer keeps these names exactly as written, so the client
                        // receives keys such as "percentComplete".
                        var response = new
                        {
                            progress = dto.Progress,
                            total = dto.Total,
                            added = dto.Added,
                            updated = dto.Updated,
                            completed = dto.Completed,
                            percentComplete = percentComplete
                        };
                        var json = JsonSerializer.Serialize(response);
                        var bytes = Encoding.UTF8.GetBytes(json);

                        // Each snapshot goes out as one complete text message.
                        await webSocket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                        lastProgress = dto.Progress;

                        // Log completion status
                        if (dto.Completed)
                        {
                            _logger.LogInformation("Import completed for task {TaskId}", taskId);
                            await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Import completed", CancellationToken.None);
                            break;
                        }
                    }

                    // Check if we should continue listening
                    if (webSocket.State == WebSocketState.Open)
                    {
                        // ??= starts a new receive only when none is outstanding, since a
                        // WebSocket allows a single pending receive at a time.
                        receive ??= webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        // The loop never waits on an unfinished receive. A completed one is
                        // consumed and cleared so the next pass starts another, and a faulted one
                        // rethrows into the catch below.
                        var result = receive.IsCompleted ? await receive : null;
                        if (result != null)
                            receive = null;
                        // Non-Close messages from the client are read and discarded.
                        if (result?.MessageType == WebSocketMessageType.Close)
                        {
                            _logger.LogInformation("Client closed connection for task {TaskId}", taskId);
                            await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Client closed", CancellationToken.None);
                            break;
                        }
                    }

                    // Polling every 500 ms means intermediate Progress values that change faster
                    // than this are never sent.
                    await Task.Delay(500);
                }
                catch (WebSocketException wsEx) when (wsEx.WebSocketErrorCode == WebSocketError.ConnectionClosedPrematurely)
                {
                    _logger.LogWarning("WebSocket connection closed prematurely for task {TaskId}", taskId);
                    break;
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error in WebSocket processing for task {TaskId}", taskId);
                    break;
                }
            }
        }
        finally
        {
            // Always clean up last activity tracking
            _lastActivity.TryRemove(taskId, out _);

            // Ensure WebSocket is closed properly
            if (webSocket.State == WebSocketState.Open)
            {
                try
                {
                    // This is reached only when the loop broke with the socket still open, such as
                    // after an exception.
                    await webSocket.CloseAsync(WebSocketCloseStatus.EndpointUnavailable, "Connection terminated", CancellationToken.None);
                }
                catch
                {
                    // Ignore errors when closing - socket might already be closed
                }
            }
        }
    }
}
