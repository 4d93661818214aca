/*
 * Records one method call: its name, start time, optional end time and duration, parameters as
 * JSON, and an optional exception message and stack trace.
 */
using System;

namespace Service.Models.AppDbContext;

public class CallLog
{
    public Guid Id { get; set; }

    public string MethodName { get; set; } = null!;

    public DateTime StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public long? DurationMs { get; set; }

    public string? ParametersJson { get; set; }

    public string? ExceptionMessage { get; set; }

    public string? ExceptionStackTrace { get; set; }
}
