/*
 * Records one request and response text pair for a station and library, with a session duration,
 * creation time, optional template and optional reader.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class GptVoiceInteraction
{
    public long Id { get; set; }

    public Guid StationId { get; set; }

    public Guid LibraryId { get; set; }

    public string RequestText { get; set; }

    public string ResponseText { get; set; }

    public double SessionDuration { get; set; }

    public DateTime DateCreated { get; set; }

    public bool IsTemplateUsed { get; set; }

    /// <summary>
    /// TemplateId and ReaderId are nullable, so an interaction can exist with neither;
    /// IsTemplateUsed is stored apart from TemplateId, and nothing here keeps the two in step.
    /// </summary>
    public int? TemplateId { get; set; }

    public string RfidCode { get; set; }

    public int? ReaderId { get; set; }

    public virtual LibLibrary Library { get; set; }

    public virtual MonStation Station { get; set; }

    public virtual GptVoiceResponseTemplate Template { get; set; }
}
