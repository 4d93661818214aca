/*
 * Moves LogStation log entries in and out of a flat DTO with an implicit conversion each way. The
 * DTO holds the HTTP method, request URL, request and response JSON, timing, caller IP address,
 * controller name and action name.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogStationAutoDTO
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
    /// The null check comes first, so converting a null LogStation gives a null DTO. Otherwise all
    /// eleven properties are copied into a new instance.
    /// </summary>
    public static implicit operator LogStationAutoDTO(LogStation entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogStationAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogStation(LogStationAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Reverse mapping into a new LogStation. The JSON
	        	        	        	        	        	        	        	        	        	        	        	        	    // bodies are copied as strings and not parsed, so
	        	        	        	        	        	        	        	        	        	        	        	        	    // their content passes through unchanged whatever it
	        	        	        	        	        	        	        	        	        	        	        	        	    // holds.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogStation() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
