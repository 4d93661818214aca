/*
 * Mirrors the ten scalar fields of GptVoiceResponseTemplate in a flat DTO and converts each way
 * through implicit operators that copy value by value and return null for a null source. The
 * Library reference and both collections are left out, so an entity rebuilt from a DTO has a null
 * Library and two new empty lists.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class GptVoiceResponseTemplateAutoDTO
{
    public int Id { get; set; }

    public Guid LibraryId { get; set; }

    public string QuestionText { get; set; }

    public string AnswerText { get; set; }

    public bool IsActive { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime? DateUpdated { get; set; }

    /// <summary>
    /// Copied as an int in both directions; nothing here checks its range.
    /// </summary>
    public int FontSize { get; set; }

    /// <summary>
    /// The colour strings are passed through as they are, with no parsing or checking of their
    /// format.
    /// </summary>
    public string FontColor { get; set; }

    public string BorderColor { get; set; }

	public static implicit operator GptVoiceResponseTemplateAutoDTO(GptVoiceResponseTemplate entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceResponseTemplateAutoDTO
        {
            Id = entity.Id,
			LibraryId = entity.LibraryId,
			QuestionText = entity.QuestionText,
			AnswerText = entity.AnswerText,
			IsActive = entity.IsActive,
			DateCreated = entity.DateCreated,
			DateUpdated = entity.DateUpdated,
			FontSize = entity.FontSize,
			FontColor = entity.FontColor,
			BorderColor = entity.BorderColor,
        };
    }
	
	/// <summary>
	/// A round trip through the DTO drops any linked interactions and station links, because the
	/// new entity starts with empty collections.
	/// </summary>
	public static implicit operator GptVoiceResponseTemplate(GptVoiceResponseTemplateAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceResponseTemplate
        {
            Id = entity.Id,
			LibraryId = entity.LibraryId,
			QuestionText = entity.QuestionText,
			AnswerText = entity.AnswerText,
			IsActive = entity.IsActive,
			DateCreated = entity.DateCreated,
			DateUpdated = entity.DateUpdated,
			FontSize = entity.FontSize,
			FontColor = entity.FontColor,
			BorderColor = entity.BorderColor,
        };
    }
}
