/*
 * Creates a new LoggingDbContext for each call, bound to the log table of one controller and
 * connected through Npgsql with the AppDbContext connection string. The model cache key factory is
 * replaced, so each table name gets its own cached EF model instead of sharing the first one
 * built. The caller owns the returned context and must dispose it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Npgsql;
using Service.Models.AppDbContext;

namespace Service.CoreCustomization.Logging;

public class LoggingDbContextFactory : ILoggingDbContextFactory
{
    private readonly IConfiguration _configuration;
    private readonly ILogger<LoggingDbContextFactory> _logger;

    public LoggingDbContextFactory(
        IConfiguration configuration,
        ILogger<LoggingDbContextFactory> logger)
    {
        _configuration = configuration;
        _logger = logger;
    }

    public LoggingDbContext CreateForController(string controllerName)
    {
        try
        {
            // "OrdersController" becomes "Orders" and then log_orders; "Health" keeps its name and
            // gives log_health.
            var cleanControllerName = controllerName.EndsWith("Controller", StringComparison.OrdinalIgnoreCase)
                ? controllerName[..^"Controller".Length]
                : controllerName;

            var tableName = $"log_{cleanControllerName.ToLowerInvariant()}";

            // Создаем DbContextOptions для LoggingDbContext
            var optionsBuilder = new DbContextOptionsBuilder<LoggingDbContext>();
            ConfigureOptions(optionsBuilder);

            // Создаем экземпляр LoggingDbContext с нужным именем таблицы
            return new LoggingDbContext(optionsBuilder.Options, tableName);
        }
        catch (Exception ex)
        {
            // Failures, including a missing connection string, are logged and then rethrown to the
            // caller.
            _logger.LogError(ex, "Failed to create LoggingDbContext");
            throw;
        }
    }

    private void ConfigureOptions(DbContextOptionsBuilder<LoggingDbContext> optionsBuilder)
    {
        var connectionString = _configuration.GetConnectionString("AppDbContext");
        if (string.IsNullOrEmpty(connectionString))
            throw new InvalidOperationException("AppDbContext connection string not found");

        // Without the replaced cache key, EF would cache one model per context type, and every
        // table name would map to the first table built.
        optionsBuilder
            .UseNpgsql(connectionString)
            .ReplaceService<IModelCacheKeyFactory, LoggingDbContextModelCacheKeyFactory>();
    }
}
