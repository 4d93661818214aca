/*
 * Holds a voice type's Id, Name and Description, with a list of linked GptVoiceAssistantSetting
 * objects that starts empty.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class GptVoiceType
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public virtual ICollection<GptVoiceAssistantSetting> GptVoiceAssistantSettings { get; set; } = new List<GptVoiceAssistantSetting>();
}
