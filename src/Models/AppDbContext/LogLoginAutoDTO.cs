/*
 * Holds a copy of one LogLogin entry's eleven request-log fields and lets LogLogin and
 * LogLoginAutoDTO be assigned to each other through implicit conversions. Each conversion maps
 * null to null.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogLoginAutoDTO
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
    /// Values are copied as they are, with nothing trimmed, validated or recomputed, so an empty
    /// RequestBodyJson stays empty and a null one stays null.
    /// </summary>
    public static implicit operator LogLoginAutoDTO(LogLogin entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogLoginAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogLogin(LogLoginAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Builds a new LogLogin carrying the DTO's Id, so
	        	        	        	        	        	        	        	        	        	        	        	        	    // the result identifies the same entry by key while
	        	        	        	        	        	        	        	        	        	        	        	        	    // being a different object.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogLogin() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
