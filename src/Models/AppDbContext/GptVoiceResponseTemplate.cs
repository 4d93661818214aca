/*
 * Holds a question and answer pair for one library, with active flag, dates, font size and
 * colours, and the interactions and station links that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class GptVoiceResponseTemplate
{
    public int Id { get; set; }

    public Guid LibraryId { get; set; }

    public string QuestionText { get; set; }

    public string AnswerText { get; set; }

    public bool IsActive { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Nullable, so a template that has never been updated has no DateUpdated, while DateCreated is
    /// always set.
    /// </summary>
    public DateTime? DateUpdated { get; set; }

    public int FontSize { get; set; }

    public string FontColor { get; set; }

    public string BorderColor { get; set; }

    public virtual LibLibrary Library { get; set; }

    /// <summary>
    /// Both collections start as empty lists, so callers can add or enumerate without a null check.
    /// </summary>
    public virtual ICollection<GptVoiceInteraction> GptVoiceInteractions { get; set; } = new List<GptVoiceInteraction>();

    public virtual ICollection<GptVoiceTemplateStation> GptVoiceTemplateStations { get; set; } = new List<GptVoiceTemplateStation>();
}
