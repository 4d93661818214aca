/*
 * Shared System.Text.Json options that write compact camelCase JSON and leave out null properties.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Service.CoreCustomization.Logging;

public static class LoggingJsonSerializerOptions
{
    public static readonly JsonSerializerOptions Instance = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = false,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };
}
