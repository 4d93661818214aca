/*
 * Holds one station's voice assistant configuration, tied to the station by StationId, with the
 * voice type and language held both as ids and as related objects.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class GptVoiceAssistantSetting
{
    public Guid StationId { get; set; }

    public bool IsEnabled { get; set; }

    public int VoiceTypeId { get; set; }

    public int LanguageId { get; set; }

    /// <summary>
    /// LastUpdated is nullable while DateCreated is not, so a setting can exist with no recorded
    /// update.
    /// </summary>
    public DateTime? LastUpdated { get; set; }

    public string Prompt { get; set; }

    public string KnowledgeBase { get; set; }

    public string StopWords { get; set; }

    public string ApiKey { get; set; }

    public string FolderId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual GptLanguage Language { get; set; }

    public virtual MonStation Station { get; set; }

    public virtual GptVoiceType VoiceType { get; set; }
}
