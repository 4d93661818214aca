/*
 * Serves patron and book-catalogue endpoints under api/Patrons, most of them one call to an
 * AppDbContext routine with the caller's UserContext.OwnerID. Book import runs in three parts that
 * share static state. StartImport buffers the upload and starts ProcessImportAsync in the
 * background under a new task id. ProcessImportAsync writes a progress snapshot into
 * ImportProgressStore after each batch of 100 records, and the /ws/import/{taskId} socket polls
 * that store and pushes changed snapshots to the client. CancelImport cancels through the token
 * source kept in _cancellationTokens under the same id, so clients must call StartImport first and
 * reuse its TaskId.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Controllers.Web.Librarian.Models;
using Service.Models;
using Service.Utils.ExcelDoc;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Librarian;

using AppDbContext = Service.Models.AppDbContext;

[Permission(Role.Any)]
[Route("api/Patrons")]
public class LibrarianController : ApiController
{
    private readonly IExcelReportService _reportService;
  /// <summary>
  /// Static so that the request that starts an import and a later CancelImport request, each served
  /// by its own controller instance, see the same token source; CancelImport is the only code here
  /// that removes an entry.
  /// </summary>
  private static readonly ConcurrentDictionary<string, CancellationTokenSource> _cancellationTokens = new();

    public LibrarianController(UserService userService, IExcelReportService reportService) : base(userService)
    {
        _reportService = reportService;
    }

    #region Patrons
    [HttpGet, Route("List")]
    [SwaggerOperation(Summary = "Получить список читателей")]
    public List<AppDbContext.WebLibReadersGet_Result> List_Get(string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
    {
        // Search, sort and paging values go to the routine unchanged, nulls included; ToList
        // materializes the rows before the action returns.
        return AppDbContext.WebLibReadersGet(UserContext.OwnerID, searchString, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
    }

    [HttpPost, SwaggerOperation(Summary = "Добавить нового читателя")]
    public int? Patron_Post([FromBody] PatronDTO p)
    {
        // Starts at -1 and is returned as the routine leaves it after the ref call.
        int? rowscount = -1;
        // Patron_Post and Patron_Put make the same call and differ only in the first argument, 1
        // here and 2 in Patron_Put.
        AppDbContext.WebLibReaderModify(1, p.ID, p.Name, p.AbisCode, p.RfidCode, p.SerialNumber, p.Email, ref rowscount, UserContext.OwnerID);

        return rowscount;
    }

    [HttpPut, SwaggerOperation(Summary = "Редактировать читателя")]
    public int? Patron_Put([FromBody] PatronDTO p)
    {
        int? rowscount = -1;
        AppDbContext.WebLibReaderModify(2, p.ID, p.Name, p.AbisCode, p.RfidCode, p.SerialNumber, p.Email, ref rowscount, UserContext.OwnerID);

        return rowscount;
    }

    [HttpPut, Route("Rfid")]
    [SwaggerOperation(Summary = "Привязать дополнительную RFID-карту к читателю", Description = "Для удаления карты нужно передать rfidCode: null")]
    public bool Rfid_Put([FromBody] PatronRfidDTO p)
    {
        // The result is always true once the call returns; a null RfidCode is passed on unchanged.
        AppDbContext.WebReaderRfidCodeSet(p.PatronID, p.RfidCode);
        return true;
    }

    [HttpPut, Route("Photo")]
    [SwaggerOperation(Summary = "Привязать фото к читателю", Description = "Для удаления фото нужно передать photo: null")]
    public bool Photo_Put([FromBody] PatronPhotoDTO p)
    {
        // Same pattern as Rfid_Put: Photo is an empty array when the field is omitted, null only
        // when sent as null, and goes to the routine as is.
        AppDbContext.WebReaderPhotoModify(p.PatronID, p.Photo);
        return true;
    }

    [HttpGet, Route("Dashboard")]
    [SwaggerOperation(Summary = "Получить дашборд по читателям")]
    public List<AppDbContext.WebReadersStatsGet_Result> Dashboard_Get()
    {
        return AppDbContext.WebReadersStatsGet(UserContext.OwnerID).ToList();
    }
    #endregion Patrons


    #region Книги
    [HttpGet, Route("Books")]
    [SwaggerOperation(Summary = "Получить каталог книг")]
    public List<AppDbContext.WebLibBooksGet_Result> Books_Get(Guid? libraryID, string searchstring, int? rowsOnPage, int? rowsOffset)
    {
        return AppDbContext.WebLibBooksGet(UserContext.OwnerID, libraryID, searchstring, rowsOnPage, rowsOffset).ToList();
    }

    [HttpPost, Route("Books/StartImport")]
    [Consumes("multipart/form-data")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public async Task<StartImportResult> StartImport(
        Guid libraryId,
        bool isAuthorsName,
        bool isKeepingPlace,
        bool isReplace,
        string delimiter,
        IFormFile file)
    {
        // An absent or zero-length upload is rejected before any task id is created; the exception
        // propagates out of the action.
        if (file == null || file.Length <= 0)
            throw new ArgumentException("File required.");

        // The extension check is case-insensitive, so report.XLSX passes; a name with no extension
        // yields an empty string and is rejected.
        var ext = Path.GetExtension(file.FileName)?.ToLowerInvariant();
        if (ext != ".csv" && ext != ".xlsx")
            throw new ArgumentException("Only .csv and .xlsx");

        using var inputStream = file.OpenReadStream();
        // The upload is copied into a byte array sized to file.Length because the form file's
        // stream belongs to the request, which ends once this action returns while the import
        // keeps running.
        var fileBytes = new byte[file.Length];
        await inputStream.ReadExactlyAsync(fileBytes);

        var taskId = Guid.NewGuid().ToString();
        var cts = new CancellationTokenSource();
        // Registered before the background task starts, so a CancelImport arriving right after the
        // response finds the token.
        _cancellationTokens[taskId] = cts;

        // The discarded task means the request does not wait for the import, and the catch below
        // keeps a failure from going unobserved by writing a failed snapshot.
        _ = Task.Run(async () =>
        {
            try
            {
                await ProcessImportAsync(
                    taskId,
                    libraryId,
                    isAuthorsName,
                    isKeepingPlace,
                    isReplace,
                    delimiter,
                    fileBytes,
                    ext,
                    cts.Token);
            }
            catch (Exception)
            {
                // ProcessImportAsync stores this same failed snapshot before rethrowing, so on
                // failure the entry ends with IsFailed set and all counts zero.
                ImportProgressStore.Set(taskId, new ImportProgressDTO
                {
                    Progress = 0,
                    Total = 0,
                    Added = 0,
                    Updated = 0,
                    Completed = true,
                    IsFailed = true
                });
            }
        }, cts.Token);

        // The response is held back half a second after queueing the import; the client may still
        // find no snapshot yet, which the socket loop handles by waiting.
        await Task.Delay(500);

        return new StartImportResult { TaskId = taskId };
    }

    /// <summary>
    /// The leading slash makes the route absolute, so this preflight answers /ws/import/{taskId}
    /// rather than a path under api/Patrons.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpOptions("/ws/import/{taskId}")]
    public IActionResult OptionsImportWebSocket(string taskId)
    {
        // The caller's Origin is echoed back, which together with Allow-Credentials lets a browser
        // on that origin send credentials to the socket path.
        Response.Headers.Append("Access-Control-Allow-Origin", Request.Headers.Origin);
        Response.Headers.Append("Access-Control-Allow-Methods", "GET, OPTIONS");
        Response.Headers.Append("Access-Control-Allow-Headers", "Authorization, Content-Type, Upgrade, Connection, Sec-WebSocket-Key, Sec-WebSocket-Version, Sec-WebSocket-Extensions");
        Response.Headers.Append("Access-Control-Allow-Credentials", "true");
        // Browsers may cache this preflight result for 86400 seconds, one day.
        Response.Headers.Append("Access-Control-Max-Age", "86400");

        return Ok();
    }

    [HttpPost, Route("Books/CancelImport/{taskId}")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public bool CancelImport(string taskId)
    {
        // Blank and unknown ids both give false; a second cancel of the same id also gives false
        // because the first removes the entry.
        if (string.IsNullOrWhiteSpace(taskId))
            return false;

        if (_cancellationTokens.TryGetValue(taskId, out var cts))
        {
            // Cancel only signals the token and true is returned at once; the import stops at its
            // next per-batch check or delay, so a batch already inside ProcessBatch still
            // finishes.
            cts.Cancel();
            _cancellationTokens.TryRemove(taskId, out _);
            return true;
        }

        return false;
    }

    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpGet("/ws/import/{taskId}")]
    [AllowAnonymous]
    public async Task<IActionResult> ImportWebSocket(string taskId)
    {
        // A plain HTTP GET gets 400; only an upgrade request with a user attached is accepted.
        if (HttpContext.WebSockets.IsWebSocketRequest)
        {
            // JwtMiddleware attached the user only for a valid token of the Authorization header or
            // of access_token.
            if (UserContext == null)
            {
                return Unauthorized();
            }

            // The request stays open until HandleWebSocketConnection returns, then the socket is
            // disposed; EmptyResult is returned because the upgraded response can no longer carry
            // a normal body.
            using var webSocket = await HttpContext.WebSockets.AcceptWebSocketAsync();
            await HandleWebSocketConnection(webSocket, taskId);
            return new EmptyResult();
        }
        else
        {
            return BadRequest("WebSocket request required");
        }
    }

    /// <summary>
    /// Polls ImportProgressStore every 500 ms for one task id: each change of Progress before
    /// completion is sent once, then the completed snapshot is sent once and the socket is closed a
    /// second later. For example snapshots at 0, 100, 100, 200 produce three messages. Any send or
    /// close error ends the loop silently.
    /// </summary>
    private async Task HandleWebSocketConnection(WebSocket webSocket, string taskId)
    {
        // -1 never equals a real Progress, so the first snapshot, even at 0, is always sent.
        var lastProgress = -1;
        var sendCompletedMessage = false;
        // A receive stays pending while the loop polls, so a close from the client ends the loop.
        _ = webSocket.ReceiveAsync(new ArraySegment<byte>(new byte[1024]), CancellationToken.None);

        try
        {
            while (webSocket.State == WebSocketState.Open)
            {
                var dto = ImportProgressStore.Get(taskId);

                // No entry yet, or an unknown task id: the loop keeps waiting with no time limit
                // and ends only when the socket leaves the Open state.
                if (dto == null)
                {
                    await Task.Delay(500);
                    continue;
                }

                // Snapshots are compared by Progress alone, so a change in Added or Updated with
                // the same Progress is not sent.
                if (!dto.Completed && dto.Progress != lastProgress)
                {
                    var json = JsonSerializer.Serialize(dto);
                    var bytes = Encoding.UTF8.GetBytes(json);
                    await webSocket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                    lastProgress = dto.Progress;
                }

                if (dto.Completed && !sendCompletedMessage)
                {
                    var json = JsonSerializer.Serialize(dto);
                    var bytes = Encoding.UTF8.GetBytes(json);
                    await webSocket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                    sendCompletedMessage = true;

                    // If the client closes during this pause, the state is no longer Open, the
                    // close below is skipped and the finally block answers the CloseReceived.
                    await Task.Delay(1000);

                    if (webSocket.State == WebSocketState.Open)
                    {
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Import completed", CancellationToken.None);
                    }
                    break;
                }

                if (sendCompletedMessage)
                {
                    break;
                }

                await Task.Delay(500);
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            // CloseReceived is included so a close started by the client is completed; errors
            // while closing are discarded.
            if (webSocket.State == WebSocketState.Open || webSocket.State == WebSocketState.CloseReceived)
            {
                try
                {
                    await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Connection closed", CancellationToken.None);
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Runs on a background thread with no request of its own: parses the buffered file, sends
    /// records to ProcessBatch in chunks of 100 and replaces the task's snapshot after each chunk.
    /// It ends with one of three completed snapshots: success with final counts, cancelled with all
    /// counts zero, or failed with all counts zero.
    /// </summary>
    private async Task ProcessImportAsync(
    string taskId,
    Guid libraryId,
    bool isAuthorsName,
    bool isKeepingPlace,
    bool isReplace,
    string delimiter,
    byte[] fileBytes,
    string fileExtension,
    CancellationToken ct)
    {
        try
        {
            using var stream = new MemoryStream(fileBytes);

            // A parse error goes to the outer catch, so no Total is ever published for a file that
            // cannot be read.
            var records = _reportService.ParseFile(
                stream,
                fileExtension,
                delimiter,
                isAuthorsName,
                true,
                true,
                isKeepingPlace);

            // With zero records the loop does nothing and the completed snapshot reports 0 of 0,
            // whose Percent is 0.
            var total = records.Count;
            ImportProgressStore.Set(taskId, new ImportProgressDTO
            {
                Progress = 0,
                Total = total,
                Added = 0,
                Updated = 0,
                Completed = false
            });

            int newCount = 0, updatedCount = 0, processed = 0, errorCount = 0;

            // Chunk yields arrays of up to 100 records; 250 records give batches of 100, 100 and
            // 50.
            var batches = records.Chunk(100);

            foreach (var batch in batches)
            {
                // Sits outside the per-batch try, so cancellation leaves the loop instead of being
                // counted as a batch error.
                ct.ThrowIfCancellationRequested();

                try
                {
                    var (added, updated) = await _reportService.ProcessBatch(
                        this.AppDbContext,
                        libraryId,
                        batch,
                        isReplace);

                    newCount += added;
                    updatedCount += updated;
                    processed += batch.Length;
                }
                catch (Exception ex)
                {
                    errorCount++;
                    // A failed batch still advances processed, so Progress reaches Total even when
                    // some batches failed, while Added and Updated show only what succeeded.
                    processed += batch.Length;
                    Console.WriteLine($"Batch error ({errorCount}): {ex.Message}");

                    // Failed batches against the batches of 100 records processed so far.
                    if (errorCount > 10 && (double)errorCount / Math.Ceiling(processed / 100.0) > 0.1)
                    {
                        // Worked case: after 11,000 records in 110 batches, 12 failures give
                        // 12/110 ≈ 0.109 and this throws; the same 12 failures over 150 batches
                        // give 0.08 and the import continues. Up to 10 failures never throw.
                        throw new Exception($"Too many errors: {errorCount} out of {processed}");
                    }
                }

                // A new DTO each time replaces the whole entry, so the socket reads either the
                // previous snapshot or this one, never a mix.
                ImportProgressStore.Set(taskId, new ImportProgressDTO
                {
                    Progress = processed,
                    Total = total,
                    Added = newCount,
                    Updated = updatedCount,
                    Completed = false
                });

                // The 10 ms pause takes the token too, so a cancel during it also ends the loop.
                await Task.Delay(10, ct);
            }

            // Progress is set to total rather than processed; the two are equal here since failed
            // batches are counted too.
            ImportProgressStore.Set(taskId, new ImportProgressDTO
            {
                Progress = total,
                Total = total,
                Added = newCount,
                Updated = updatedCount,
                Completed = true
            });

            Console.WriteLine($"Import completed: {newCount} added, {updatedCount} updated");
        }
        catch (OperationCanceledException)
        {
            // A cancelled import reports zero counts, not the numbers reached before the cancel.
            ImportProgressStore.Set(taskId, new ImportProgressDTO
            {
                Progress = 0,
                Total = 0,
                Added = 0,
                Updated = 0,
                Completed = true,
                IsCancelled = true
            });
        }
        catch (Exception ex)
        {
            Console.WriteLine("Import failed: " + ex.Message);
            ImportProgressStore.Set(taskId, new ImportProgressDTO
            {
                Progress = 0,
                Total = 0,
                Added = 0,
                Updated = 0,
                Completed = true,
                IsFailed = true
            });
            // Rethrown to the catch in StartImport's background task, which writes the same failed
            // snapshot again.
            throw;
        }
    }
    #endregion Книги
}
