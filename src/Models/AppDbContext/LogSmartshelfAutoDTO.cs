/*
 * Plain copy of a LogSmartshelf request-log entry: method, URL, both JSON bodies, start and end
 * times, duration in milliseconds, IP address, and controller and action names. Two implicit
 * operators move these eleven values between LogSmartshelf and this DTO, creating a new object
 * each time.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogSmartshelfAutoDTO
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
    /// A null LogSmartshelf maps to null, so code that assigns a possibly missing entry to this DTO
    /// type gets null back rather than an exception.
    /// </summary>
    public static implicit operator LogSmartshelfAutoDTO(LogSmartshelf entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogSmartshelfAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogSmartshelf(LogSmartshelfAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Each property is copied one to one, mirroring the
	        	        	        	        	        	        	        	        	        	        	        	        	    // forward conversion. A field added to either class
	        	        	        	        	        	        	        	        	        	        	        	        	    // must be added to both operators, or it is dropped
	        	        	        	        	        	        	        	        	        	        	        	        	    // on conversion.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogSmartshelf() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
