/*
 * Links one GptVoiceResponseTemplate to one station by TemplateId and StationId, with an IsActive
 * flag for that pairing.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class GptVoiceTemplateStation
{
    public int TemplateId { get; set; }

    public Guid StationId { get; set; }

    public bool IsActive { get; set; }

    public virtual MonStation Station { get; set; }

    public virtual GptVoiceResponseTemplate Template { get; set; }
}
