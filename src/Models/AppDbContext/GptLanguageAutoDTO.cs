/*
 * Converts GptLanguage to and from a flat DTO of Id, Name and Code through implicit operators; a
 * null source maps to null.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class GptLanguageAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

	public static implicit operator GptLanguageAutoDTO(GptLanguage entity)
    {
        if (entity == null)
            return null;
        return new GptLanguageAutoDTO
        {
            Id = entity.Id,
			Name = entity.Name,
			Code = entity.Code,
        };
    }
	
	/// <summary>
	/// The new GptLanguage gets a fresh empty settings list, so any settings on the entity the DTO
	/// came from are not restored by a round trip.
	/// </summary>
	public static implicit operator GptLanguage(GptLanguageAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new GptLanguage
        {
            Id = entity.Id,
			Name = entity.Name,
			Code = entity.Code,
        };
    }
}
