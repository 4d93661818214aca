/*
 * Flat transfer object for LogUnknown entries with the same eleven request-log fields as the other
 * Log*AutoDTO classes. Implicit operators convert each way, mapping null to null and otherwise
 * copying every field into a new object.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogUnknownAutoDTO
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
    /// IpAddress, ControllerName and ActionName are nullable strings copied as is, so an entry
    /// missing them keeps null in the DTO.
    /// </summary>
    public static implicit operator LogUnknownAutoDTO(LogUnknown entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogUnknownAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogUnknown(LogUnknownAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Produces a separate LogUnknown with the DTO's Id
	        	        	        	        	        	        	        	        	        	        	        	        	    // and values, so editing the result does not change
	        	        	        	        	        	        	        	        	        	        	        	        	    // the DTO it came from.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogUnknown() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
