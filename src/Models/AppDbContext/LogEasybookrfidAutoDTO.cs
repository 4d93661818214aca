/*
 * Mirrors a LogEasybookrfid entry with the same eleven request-log fields used by the other
 * Log*AutoDTO types. Implicit conversions in both directions let either type be passed where the
 * other is expected.
 */
using System;

namespace Service.Models.AppDbContext;

public class LogEasybookrfidAutoDTO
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
    /// A null entity yields a null DTO instead of throwing, so a lookup that found nothing can be
    /// converted without a check first.
    /// </summary>
    public static implicit operator LogEasybookrfidAutoDTO(LogEasybookrfid entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogEasybookrfidAutoDTO() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
    public static implicit operator LogEasybookrfid(LogEasybookrfidAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // Copies field by field into a fresh
	        	        	        	        	        	        	        	        	        	        	        	        	    // LogEasybookrfid. The body strings are assigned by
	        	        	        	        	        	        	        	        	        	        	        	        	    // reference, and since strings are immutable the two
	        	        	        	        	        	        	        	        	        	        	        	        	    // objects cannot affect each other through them.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LogEasybookrfid() { Id = entity.Id, HttpMethod = entity.HttpMethod, RequestUrl = entity.RequestUrl, RequestBodyJson = entity.RequestBodyJson, ResponseBodyJson = entity.ResponseBodyJson, StartTime = entity.StartTime, EndTime = entity.EndTime, DurationMs = entity.DurationMs, IpAddress = entity.IpAddress, ControllerName = entity.ControllerName, ActionName = entity.ActionName };
    }
}
