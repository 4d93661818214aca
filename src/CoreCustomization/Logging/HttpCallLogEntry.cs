/*
 * Describes one logged HTTP call as a table row, binding each property to a snake_case column
 * through Column attributes. StartTime is required, while EndTime, DurationMs and both bodies are
 * nullable, so a row can hold a call that has begun but not yet ended.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.CoreCustomization.Logging;

/// <summary>
/// Stored record of a logged HTTP call
/// </summary>
public class HttpCallLogEntry
{
    [Column("id")]
    public Guid Id { get; set; }

    [Column("request_body_json")]
    public string? RequestBodyJson { get; set; }

    [Column("response_body_json")]
    public string? ResponseBodyJson { get; set; }

    [Column("start_time")]
    public DateTime StartTime { get; set; }

    [Column("end_time")]
    public DateTime? EndTime { get; set; }

    /// <summary>
    /// Nothing in this class derives it from the two times.
    /// </summary>
    [Column("duration_ms")]
    public long? DurationMs { get; set; }

    [Column("ip_address")]
    public string? IpAddress { get; set; }

    [Column("http_method")]
    public string? HttpMethod { get; set; } = null;

    [Column("request_url")]
    public string? RequestUrl { get; set; } = null;

    [Column("controller_name")]
    public string? ControllerName { get; set; } = null;

    [Column("action_name")]
    public string? ActionName { get; set; } = null;
}
