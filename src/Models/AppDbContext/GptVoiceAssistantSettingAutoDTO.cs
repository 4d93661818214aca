/*
 * Flattens GptVoiceAssistantSetting into a DTO of its eleven scalar fields and converts back, both
 * ways through implicit operators that copy value by value and map null to null. Language, Station
 * and VoiceType are left out, so an entity rebuilt from a DTO has those references null and keeps
 * only their ids.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class GptVoiceAssistantSettingAutoDTO
{
    public Guid StationId { get; set; }

    public bool IsEnabled { get; set; }

    public int VoiceTypeId { get; set; }

    public int LanguageId { get; set; }

    public DateTime? LastUpdated { get; set; }

    public string Prompt { get; set; }

    public string KnowledgeBase { get; set; }

    public string StopWords { get; set; }

    /// <summary>
    /// Copied unchanged in both directions, so every DTO made from a setting carries the stored
    /// ApiKey value with it.
    /// </summary>
    public string ApiKey { get; set; }

    public string FolderId { get; set; }

    public DateTime DateCreated { get; set; }

	/// <summary>
	/// Implicit, so it runs on plain assignment; a null setting gives null.
	/// </summary>
	public static implicit operator GptVoiceAssistantSettingAutoDTO(GptVoiceAssistantSetting entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceAssistantSettingAutoDTO
        {
            StationId = entity.StationId,
			IsEnabled = entity.IsEnabled,
			VoiceTypeId = entity.VoiceTypeId,
			LanguageId = entity.LanguageId,
			LastUpdated = entity.LastUpdated,
			Prompt = entity.Prompt,
			KnowledgeBase = entity.KnowledgeBase,
			StopWords = entity.StopWords,
			ApiKey = entity.ApiKey,
			FolderId = entity.FolderId,
			DateCreated = entity.DateCreated,
        };
    }
	
	/// <summary>
	/// Each call builds a new entity; its DateCreated and LastUpdated come from the DTO as they
	/// are, not from the clock.
	/// </summary>
	public static implicit operator GptVoiceAssistantSetting(GptVoiceAssistantSettingAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceAssistantSetting
        {
            StationId = entity.StationId,
			IsEnabled = entity.IsEnabled,
			VoiceTypeId = entity.VoiceTypeId,
			LanguageId = entity.LanguageId,
			LastUpdated = entity.LastUpdated,
			Prompt = entity.Prompt,
			KnowledgeBase = entity.KnowledgeBase,
			StopWords = entity.StopWords,
			ApiKey = entity.ApiKey,
			FolderId = entity.FolderId,
			DateCreated = entity.DateCreated,
        };
    }
}
