/*
 * Mirror of a call log record with implicit conversions both ways; every field is a scalar or
 * string, so each conversion copies the whole record.
 */
using System;

namespace Service.Models.AppDbContext;

public class CallLogAutoDTO
{
    public Guid Id { get; set; }

    public string MethodName { get; set; } = null!;

    public DateTime StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public long? DurationMs { get; set; }

    public string? ParametersJson { get; set; }

    public string? ExceptionMessage { get; set; }

    public string? ExceptionStackTrace { get; set; }

    public static implicit operator CallLogAutoDTO(CallLog entity)
    {
        // Null maps to null in both directions, so code can assign a possibly missing log without
        // checking first.
        if (entity is null) return null!;
        return new CallLogAutoDTO()
        {
            Id = entity.Id,
            MethodName = entity.MethodName,
            StartTime = entity.StartTime,
            EndTime = entity.EndTime,
            DurationMs = entity.DurationMs,
            ParametersJson = entity.ParametersJson,
            ExceptionMessage = entity.ExceptionMessage,
            ExceptionStackTrace = entity.ExceptionStackTrace,
        };
    }

    public static implicit operator CallLog(CallLogAutoDTO entity)
    {
        if (entity is null) return null!;
        // Nullable fields pass through as they are: a log with EndTime and DurationMs still null
        // keeps them null after conversion, and Id is kept rather than regenerated.
        return new CallLog()
        {
            Id = entity.Id,
            MethodName = entity.MethodName,
            StartTime = entity.StartTime,
            EndTime = entity.EndTime,
            DurationMs = entity.DurationMs,
            ParametersJson = entity.ParametersJson,
            ExceptionMessage = entity.ExceptionMessage,
            ExceptionStackTrace = entity.ExceptionStackTrace,
        };
    }
}
