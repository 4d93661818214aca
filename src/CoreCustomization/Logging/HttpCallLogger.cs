/*
 * Records each HTTP call as a row in a per-controller PostgreSQL table named log_<controller>.
 * BeginHttpCallAsync makes sure the table exists, inserts the request details and returns the row
 * id. EndHttpCallAsync must later be called with that id to add the end time, duration and
 * response. Between the two calls, _activeCalls maps the id to its controller so the end reaches
 * the same table. _createdTables remembers tables already verified, so the existence probe runs
 * once per table per instance. Every step opens its own short-lived LoggingDbContext from the
 * factory.
 */
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Service.Models.AppDbContext;

namespace Service.CoreCustomization.Logging;

public class HttpCallLogger : IHttpCallLogger
{
    private readonly ILogger<HttpCallLogger> _logger;
    private readonly ILoggingDbContextFactory _dbContextFactory;
    private readonly IIpAddressService _ipAddressService;

    /// <summary>
    /// Pending calls keyed by log id; an entry is removed when the call ends or its insert fails,
    /// and an entry whose call is never ended stays.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, (string controllerName, DateTime startTime)> _activeCalls = new();
    /// <summary>
    /// Used as a set of lowercase table keys already known to exist; the bool value is not read.
    /// </summary>
    private readonly ConcurrentDictionary<string, bool> _createdTables = new();

    public HttpCallLogger(
        ILogger<HttpCallLogger> logger,
        ILoggingDbContextFactory dbContextFactory,
        IIpAddressService ipAddressService)
    {
        _logger = logger;
        _dbContextFactory = dbContextFactory;
        _ipAddressService = ipAddressService;
    }

    public async Task<Guid> BeginHttpCallAsync(
        string httpMethod,
        string requestUrl,
        string? requestBody,
        string controllerName,
        string actionName,
        CancellationToken ct = default)
    {
        var id = Guid.NewGuid();

        _logger.LogDebug("BeginHttpCallAsync: {Id}, Controller: {Controller}, Action: {Action}",
            id, controllerName, actionName);

        // Failing to get the IP address is only a warning, and the row is stored with a null IP.
        string? ipAddress = null;

        try
        {
            ipAddress = _ipAddressService.GetCurrentIpAddress();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to get IP address");
        }

        _activeCalls[id] = (controllerName, DateTime.UtcNow);

        // Table errors are logged inside and not thrown, so the insert below is still tried, and
        // it fails if the table is truly missing.
        await EnsureTableCreatedAsync(controllerName, ct);

        try
        {
            await LogCallStartAsync(id, httpMethod, requestUrl, requestBody, controllerName, actionName, ipAddress, ct);
            _logger.LogDebug("Successfully logged start for {Id}", id);
        }
        catch (Exception ex)
        {
            // Dropping the pending entry makes a later EndHttpCallAsync for this id a logged
            // no-op.
            _activeCalls.TryRemove(id, out _);
            _logger.LogError(ex, "Failed to log HTTP call begin for {Id}", id);
            throw;
        }

        return id;
    }

    private async Task LogCallStartAsync(
        Guid id, string httpMethod, string requestUrl, string? requestBody,
        string controllerName, string actionName, string? ipAddress, CancellationToken ct)
    {
        using var dbContext = _dbContextFactory.CreateForController(controllerName);

        _logger.LogDebug("Request body length for {Id}: {Length} chars", id, requestBody?.Length ?? 0);

        // The URL is cut to 2000 characters to fit the request_url column, so a 2500-character URL
        // keeps its first 2000. StartTime is taken again here, slightly later than the time kept
        // in _activeCalls.
        var entry = new HttpCallLogEntry
        {
            Id = id,
            HttpMethod = httpMethod,
            RequestUrl = requestUrl.Length > 2000 ? requestUrl[..2000] : requestUrl,
            // PostgreSQL text holds no NUL characters, which a binary body (an uploaded file) has.
            RequestBodyJson = string.IsNullOrWhiteSpace(requestBody) ? null : requestBody.Replace("\0", "").Trim(),
            ControllerName = controllerName,
            ActionName = actionName,
            StartTime = DateTime.UtcNow,
            IpAddress = ipAddress
        };

        dbContext.HttpCallLogs.Add(entry);
        await dbContext.SaveChangesAsync(ct);
    }

    public async Task EndHttpCallAsync(Guid logId, string? responseBody, CancellationToken ct = default)
    {
        _logger.LogDebug("EndHttpCallAsync called for {LogId}", logId);

        // TryRemove makes a second End for the same id, or an End after a failed Begin, return
        // without touching the database.
        if (!_activeCalls.TryRemove(logId, out var callInfo))
        {
            _logger.LogWarning("No active call found for {LogId}", logId);
            return;
        }

        var (controllerName, startTime) = callInfo;

        try
        {
            await LogCallEndAsync(logId, controllerName, responseBody, startTime, ct);
            _logger.LogDebug("Successfully logged end for {LogId}", logId);
        }
        catch (Exception ex)
        {
            // End failures are only logged, so a logging error never reaches the request's caller.
            _logger.LogError(ex, "Failed to log HTTP call end for {LogId}", logId);
        }
    }

    private async Task LogCallEndAsync(
        Guid logId, string controllerName, string? responseBody, DateTime startTime, CancellationToken ct)
    {
        using var dbContext = _dbContextFactory.CreateForController(controllerName);

        var entry = await dbContext.HttpCallLogs.FindAsync([logId], ct);
        if (entry == null)
        {
            _logger.LogWarning("Log entry {LogId} not found in database", logId);
            return;
        }

        _logger.LogDebug("Response body length for {LogId}: {Length} chars", logId, responseBody?.Length ?? 0);

        entry.EndTime = DateTime.UtcNow;
        // Duration comes from the stored row's StartTime, converted to UTC so both operands agree:
        // a start of 12:00:00.000 and an end of 12:00:01.250 give 1250.
        entry.DurationMs = (long)(entry.EndTime.Value - entry.StartTime.ToUniversalTime()).TotalMilliseconds;
        entry.ResponseBodyJson = string.IsNullOrWhiteSpace(responseBody) ? null : responseBody.Replace("\0", "").Trim();

        await dbContext.SaveChangesAsync(ct);
    }

    private async Task EnsureTableCreatedAsync(string controllerName, CancellationToken ct)
    {
        // A "Controller" suffix is stripped as the factory strips it, so "OrdersController" checks
        // log_orders, the table the context maps to.
        var tableKey = (controllerName.EndsWith("Controller", StringComparison.OrdinalIgnoreCase)
            ? controllerName[..^"Controller".Length]
            : controllerName).ToLowerInvariant();

        // Fast path that needs no database round trip once the table has been seen.
        if (_createdTables.ContainsKey(tableKey))
        {
            return;
        }

        try
        {
            var tableName = $"log_{tableKey}";
            var quotedTableName = QuoteIdentifier(tableName);

            using var dbContext = _dbContextFactory.CreateForController(controllerName);

            try
            {
                // LIMIT 0 probes for the table without reading rows; 42P01 is PostgreSQL's
                // undefined-table code, and any other probe error also falls through to the create
                // attempt.
                var testSql = $"SELECT 1 FROM {quotedTableName} LIMIT 0";
                await dbContext.Database.ExecuteSqlRawAsync(testSql, ct);

                _logger.LogDebug("Table {TableName} already exists", tableName);
                _createdTables[tableKey] = true;
                return;
            }
            catch (Npgsql.PostgresException pgEx) when (pgEx.SqlState == "42P01")
            {
                _logger.LogDebug("Table {TableName} does not exist, will create", tableName);
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Error checking table {TableName}, will try to create", tableName);
            }

            _logger.LogDebug("Creating table {TableName} for controller {Controller}",
                tableName, controllerName);

            // The plain CREATE TABLE has no IF NOT EXISTS, so concurrent first requests can
            // collide; the catch below absorbs that case. The column sizes match the truncation
            // done on insert.
            var sql = $@"
            CREATE TABLE {quotedTableName} (
                id UUID PRIMARY KEY,
                http_method VARCHAR(10) NOT NULL,
                request_url VARCHAR(2000) NOT NULL,
                request_body_json TEXT NULL,
                response_body_json TEXT NULL,
                start_time TIMESTAMPTZ NOT NULL,
                end_time TIMESTAMPTZ NULL,
                duration_ms BIGINT NULL,
                ip_address VARCHAR(45) NULL,
                controller_name VARCHAR(100) NOT NULL,
                action_name VARCHAR(100) NOT NULL
            );
        ";

            await dbContext.Database.ExecuteSqlRawAsync(sql, ct);
            _logger.LogInformation("Created log table: {TableName}", tableName);

            // Index creation swallows its own errors, so the table is marked as created even when
            // its indexes fail.
            await CreateIndexesAsync(tableName, dbContext, ct);

            _createdTables[tableKey] = true;
        }
        catch (Exception ex)
        {
            // For errors other than the duplicate codes, the key is not cached, so the next call
            // probes and tries to create the table again.
            _logger.LogError(ex, "Failed to ensure table for {Controller}", controllerName);

            // 42P07 (duplicate table) or 23505 (unique violation) means another request created
            // the table first, so it is treated as existing; the raw SQL throws it unwrapped.
            if ((ex as Npgsql.PostgresException ?? ex.InnerException) is Npgsql.PostgresException { SqlState: "42P07" or "23505" } pgEx)
            {
                _logger.LogDebug("Table already exists (error {SqlState}), marking as created",
                    pgEx.SqlState);
                _createdTables[tableKey] = true;
            }
        }
    }

    /// <summary>
    /// Adds a descending start-time index, a controller-name index and a partial index over calls
    /// slower than 1000 ms. IF NOT EXISTS makes a rerun harmless, and any failure is only a
    /// warning.
    /// </summary>
    private async Task CreateIndexesAsync(string tableName, LoggingDbContext dbContext, CancellationToken ct)
    {
        try
        {
            var quotedTableName = QuoteIdentifier(tableName);
            var startTimeIndexName = QuoteIdentifier($"idx_{tableName}_start_time");
            var controllerIndexName = QuoteIdentifier($"idx_{tableName}_controller");
            var slowIndexName = QuoteIdentifier($"idx_{tableName}_slow");

            var indexSql = $@"
            -- Создаем индексы, игнорируем ошибку если уже существуют
            CREATE INDEX IF NOT EXISTS {startTimeIndexName} ON {quotedTableName}(start_time DESC);
            CREATE INDEX IF NOT EXISTS {controllerIndexName} ON {quotedTableName}(controller_name);
            
            -- Индекс для поиска медленных запросов
            CREATE INDEX IF NOT EXISTS {slowIndexName} ON {quotedTableName}(duration_ms) 
            WHERE duration_ms > 1000;
        ";

            await dbContext.Database.ExecuteSqlRawAsync(indexSql, ct);
            _logger.LogDebug("Created indexes for table: {TableName}", tableName);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to create indexes for table {TableName}", tableName);
        }
    }

    /// <summary>
    /// Wraps the name in double quotes and doubles any embedded quote, so log_a"b becomes
    /// "log_a""b"; callers pass lowercase names, which match PostgreSQL's folding of unquoted
    /// names.
    /// </summary>
    private static string QuoteIdentifier(string identifier)
    {
        return "\"" + identifier.Replace("\"", "\"\"") + "\"";
    }
}
