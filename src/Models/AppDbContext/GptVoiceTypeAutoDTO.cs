/*
 * Converts GptVoiceType to and from a flat DTO of Id, Name and Description through implicit
 * operators that map null to null.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class GptVoiceTypeAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

	public static implicit operator GptVoiceTypeAutoDTO(GptVoiceType entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceTypeAutoDTO
        {
            Id = entity.Id,
			Name = entity.Name,
			Description = entity.Description,
        };
    }
	
	/// <summary>
	/// The new GptVoiceType gets a fresh empty settings list, so a round trip through the DTO does
	/// not bring back the settings of the original entity.
	/// </summary>
	public static implicit operator GptVoiceType(GptVoiceTypeAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new GptVoiceType
        {
            Id = entity.Id,
			Name = entity.Name,
			Description = entity.Description,
        };
    }
}
