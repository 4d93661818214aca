/*
 * Carries the eleven request-log fields of a LogStat entry and converts implicitly between LogStat
 * and this DTO in both directions, returning null for null input.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogStatAutoDTO
{
    public Guid Id { get; set; }

    public string? HttpMethod { get; set; }

    public string? RequestUrl { get; set; }

    public string? RequestBodyJson { get; set; }

    public string? ResponseBodyJson { get; set; }

    public DateTime StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public long? DurationMs { get; set; }

    public string? IpAddress { get; set; }

    public string? ControllerName { get; set; }

    public string? ActionName { get; set; }

    /// <summary>
    /// Each assignment copies a value, so the DTO holds a snapshot. For example, an entry with
    /// DurationMs 250 and EndTime null shows those same two values in the DTO even if the entity
    /// changes later.
    /// </summary>
    public static implicit operator LogStatAutoDTO(LogStat entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogStatAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogStat(LogStatAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Only these eleven properties are written into the
	        	        	        	        	        	        	        	        	        	        	        	        	    // new LogStat. Anything else on it is left at its
	        	        	        	        	        	        	        	        	        	        	        	        	    // default.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogStat() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
