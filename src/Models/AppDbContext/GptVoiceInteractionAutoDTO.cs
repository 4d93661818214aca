/*
 * Converts GptVoiceInteraction to and from a flat DTO of its eleven scalar fields through implicit
 * operators that copy each value and map null to null. Library, Station and Template are not
 * carried, so an entity rebuilt from a DTO holds only LibraryId, StationId and TemplateId for
 * them.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class GptVoiceInteractionAutoDTO
{
    /// <summary>
    /// A long, matching the entity, so large ids pass through both conversions without narrowing.
    /// </summary>
    public long Id { get; set; }

    public Guid StationId { get; set; }

    public Guid LibraryId { get; set; }

    public string RequestText { get; set; }

    public string ResponseText { get; set; }

    /// <summary>
    /// Copied as a double with no rounding or unit change in either direction.
    /// </summary>
    public double SessionDuration { get; set; }

    public DateTime DateCreated { get; set; }

    public bool IsTemplateUsed { get; set; }

    public int? TemplateId { get; set; }

    public string RfidCode { get; set; }

    public int? ReaderId { get; set; }

	/// <summary>
	/// Implicit, so assigning an entity to a DTO variable calls this with no cast.
	/// </summary>
	public static implicit operator GptVoiceInteractionAutoDTO(GptVoiceInteraction entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceInteractionAutoDTO
        {
            Id = entity.Id,
			StationId = entity.StationId,
			LibraryId = entity.LibraryId,
			RequestText = entity.RequestText,
			ResponseText = entity.ResponseText,
			SessionDuration = entity.SessionDuration,
			DateCreated = entity.DateCreated,
			IsTemplateUsed = entity.IsTemplateUsed,
			TemplateId = entity.TemplateId,
			RfidCode = entity.RfidCode,
			ReaderId = entity.ReaderId,
        };
    }
	
	/// <summary>
	/// Each call builds a new entity, and a null TemplateId or ReaderId stays null rather than
	/// becoming 0.
	/// </summary>
	public static implicit operator GptVoiceInteraction(GptVoiceInteractionAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceInteraction
        {
            Id = entity.Id,
			StationId = entity.StationId,
			LibraryId = entity.LibraryId,
			RequestText = entity.RequestText,
			ResponseText = entity.ResponseText,
			SessionDuration = entity.SessionDuration,
			DateCreated = entity.DateCreated,
			IsTemplateUsed = entity.IsTemplateUsed,
			TemplateId = entity.TemplateId,
			RfidCode = entity.RfidCode,
			ReaderId = entity.ReaderId,
        };
    }
}
