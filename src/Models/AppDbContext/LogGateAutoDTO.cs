/*
 * Request-log transfer type for LogGate records: HTTP method, URL, JSON bodies, start and end
 * times, duration, caller IP, and controller and action names. Implicit operators turn a LogGate
 * into this DTO and back by copying each of those eleven properties.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogGateAutoDTO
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
    /// EndTime and DurationMs are nullable and pass through unchanged, so an entry with no EndTime
    /// still has null there after conversion.
    /// </summary>
    public static implicit operator LogGateAutoDTO(LogGate entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogGateAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogGate(LogGateAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Converting back always creates a new LogGate. For
	        	        	        	        	        	        	        	        	        	        	        	        	    // example, an entry with DurationMs 120 yields a
	        	        	        	        	        	        	        	        	        	        	        	        	    // separate object with the same Id and DurationMs
	        	        	        	        	        	        	        	        	        	        	        	        	    // 120.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogGate() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
