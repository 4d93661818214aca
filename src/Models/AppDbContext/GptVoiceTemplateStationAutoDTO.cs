/*
 * Converts GptVoiceTemplateStation to and from a flat DTO of TemplateId, StationId and IsActive
 * through implicit operators; a null source maps to null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class GptVoiceTemplateStationAutoDTO
{
    public int TemplateId { get; set; }

    public Guid StationId { get; set; }

    public bool IsActive { get; set; }

	public static implicit operator GptVoiceTemplateStationAutoDTO(GptVoiceTemplateStation entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceTemplateStationAutoDTO
        {
            TemplateId = entity.TemplateId,
			StationId = entity.StationId,
			IsActive = entity.IsActive,
        };
    }
	
	/// <summary>
	/// The new entity's Station and Template references are null; only the two ids link it, so code
	/// that reads those references must load them separately.
	/// </summary>
	public static implicit operator GptVoiceTemplateStation(GptVoiceTemplateStationAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceTemplateStation
        {
            TemplateId = entity.TemplateId,
			StationId = entity.StationId,
			IsActive = entity.IsActive,
        };
    }
}
