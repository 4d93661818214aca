/*
 * Carries the eleven fields of a LogCommon request-log entry: method, URL, request and response
 * bodies, timing, IP address, controller and action. It converts to and from LogCommon implicitly.
 * Each direction returns null for null and otherwise copies every listed field into a new object.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogCommonAutoDTO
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
    /// Values are copied as stored. DurationMs is not recomputed from StartTime and EndTime, so an
    /// entry with EndTime null and DurationMs null keeps both as null.
    /// </summary>
    public static implicit operator LogCommonAutoDTO(LogCommon entity) {
	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogCommonAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogCommon(LogCommonAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Returns a new LogCommon, not the instance the DTO
	        	        	        	        	        	        	        	        	        	        	        	        	    // came from, so changes to the result do not reach
	        	        	        	        	        	        	        	        	        	        	        	        	    // any object read earlier.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogCommon() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
