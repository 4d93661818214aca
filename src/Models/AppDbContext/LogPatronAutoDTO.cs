/*
 * Transfer shape for LogPatron log entries. Implicit conversions in both directions copy the same
 * eleven fields: request method, URL, request and response JSON, StartTime, EndTime, DurationMs,
 * IpAddress, ControllerName and ActionName.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogPatronAutoDTO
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
    /// Null input returns null. Any other LogPatron is read property by property into a new DTO, so
    /// later edits to the entity are not seen by the DTO.
    /// </summary>
    public static implicit operator LogPatronAutoDTO(LogPatron entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogPatronAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogPatron(LogPatronAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // The reverse copy writes the same eleven properties
	        	        	        	        	        	        	        	        	        	        	        	        	    // into a new LogPatron. For example, a DTO with
	        	        	        	        	        	        	        	        	        	        	        	        	    // StartTime set and EndTime null produces an entity
	        	        	        	        	        	        	        	        	        	        	        	        	    // in the same state.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogPatron() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
