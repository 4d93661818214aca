/*
 * System.Text.Json converters that write DateOnly and TimeOnly as ISO-style strings in invariant
 * culture and parse them back from JSON strings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Globalization;

namespace Service.Core;

public sealed class DateOnlyJsonConverter : JsonConverter<DateOnly>
{
    public override DateOnly Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Parse uses the current culture, so it accepts the ISO form written below as well as
        // local formats; a JSON null gives a null string, and Parse then throws.
        return DateOnly.Parse(reader.GetString()!);
    }

    public override void Write(Utf8JsonWriter writer, DateOnly value, JsonSerializerOptions options)
    {

        // The "O" format yields yyyy-MM-dd for a DateOnly.
        var isoDate = value.ToString("O", CultureInfo.InvariantCulture);
        writer.WriteStringValue(isoDate);
    }
}

public sealed class TimeOnlyJsonConverter : JsonConverter<TimeOnly>
{
    public override TimeOnly Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return TimeOnly.Parse(reader.GetString()!);
    }

    public override void Write(Utf8JsonWriter writer, TimeOnly value, JsonSerializerOptions options)
    {
        // For a TimeOnly, "O" yields HH:mm:ss.fffffff with seven fractional digits.
        var time = value.ToString("O", CultureInfo.InvariantCulture);
        writer.WriteStringValue(time);
    }
}
