/*
 * Copies LogSafekeeper log entries to and from a plain object with the eleven request-log fields
 * shared by the sibling Log*AutoDTO classes. Conversions are implicit and return null for null.
 * Otherwise they produce a separate instance.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogSafekeeperAutoDTO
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
    /// Reads every field straight from the entity. DurationMs is taken as stored on the entity
    /// rather than derived from StartTime and EndTime.
    /// </summary>
    public static implicit operator LogSafekeeperAutoDTO(LogSafekeeper entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogSafekeeperAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogSafekeeper(LogSafekeeperAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Going back yields a fresh LogSafekeeper holding
	        	        	        	        	        	        	        	        	        	        	        	        	    // the DTO's values, including its Id, so the caller
	        	        	        	        	        	        	        	        	        	        	        	        	    // decides whether it stands for an existing entry or
	        	        	        	        	        	        	        	        	        	        	        	        	    // a new one.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogSafekeeper() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
