/*
 * Holds the logging switch, request and response body caps in bytes (1 MiB each by default), and
 * path and field lists that are empty by default.
 */
namespace Service.CoreCustomization.Logging;

public class LoggingSettings
{
    public bool Enabled { get; set; } = true;
    public long MaxRequestBodySize { get; set; } = 1024 * 1024; // 1MB
    public long MaxResponseBodySize { get; set; } = 1024 * 1024; // 1MB
    public string[] ExcludePaths { get; set; } = [];
    public string[] MaskedFields { get; set; } = [];
}
