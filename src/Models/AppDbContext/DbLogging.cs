using Microsoft.Extensions.Logging;

namespace Service.Models.AppDbContext;

/// <summary>
/// The logger of the database contexts: EF Core's warnings and errors (a failed command with its
/// SQL among them) go to the console.
/// </summary>
public static class DbLogging
{
    public class LoggerProvider_PostgreSQL : ILoggerProvider
    {
        public ILogger CreateLogger(string categoryName) => new ConsoleDbLogger(categoryName);

        public void Dispose()
        {
        }
    }

    class ConsoleDbLogger(string categoryName) : ILogger
    {
        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Warning;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel)) return;
            Console.WriteLine($"[{categoryName}] {logLevel}: {formatter(state, exception)}");
        }
    }
}
