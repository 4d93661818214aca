/*
 * Holds a language's Id, Name and Code, with a list of linked GptVoiceAssistantSetting objects
 * that starts empty, not null.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class GptLanguage
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public virtual ICollection<GptVoiceAssistantSetting> GptVoiceAssistantSettings { get; set; } = new List<GptVoiceAssistantSetting>();
}
