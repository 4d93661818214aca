/*
 * Mirrors the twelve integer fields of FdVisitorsValue in a flat type and converts each way with
 * implicit operators that copy field by field and map null to null. The VisitorPhoto reference is
 * not part of the DTO, so converting a DTO back gives an entity whose VisitorPhoto is null and
 * which is linked only by VisitorPhotoId.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class FdVisitorsValueAutoDTO
{
    public int VisitorPhotoId { get; set; }

    public int Age { get; set; }

    public int Attraction { get; set; }

    public int Beard { get; set; }

    public int Emotion { get; set; }

    public int Eyes { get; set; }

    public int Glasses { get; set; }

    public int Mask { get; set; }

    public int Mouth { get; set; }

    public int Similarity { get; set; }

    public int Race { get; set; }

    public int Sex { get; set; }

	/// <summary>
	/// Because the operator is implicit, assigning an FdVisitorsValue to a variable of this type
	/// calls it with no cast; a null source yields null rather than an object full of zeros.
	/// </summary>
	public static implicit operator FdVisitorsValueAutoDTO(FdVisitorsValue entity)
    {
        if (entity == null)
            return null;
        return new FdVisitorsValueAutoDTO
        {
            VisitorPhotoId = entity.VisitorPhotoId,
			Age = entity.Age,
			Attraction = entity.Attraction,
			Beard = entity.Beard,
			Emotion = entity.Emotion,
			Eyes = entity.Eyes,
			Glasses = entity.Glasses,
			Mask = entity.Mask,
			Mouth = entity.Mouth,
			Similarity = entity.Similarity,
			Race = entity.Race,
			Sex = entity.Sex,
        };
    }
	
	/// <summary>
	/// Each call builds a new FdVisitorsValue, so later changes to the result do not touch this
	/// DTO.
	/// </summary>
	public static implicit operator FdVisitorsValue(FdVisitorsValueAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new FdVisitorsValue
        {
            VisitorPhotoId = entity.VisitorPhotoId,
			Age = entity.Age,
			Attraction = entity.Attraction,
			Beard = entity.Beard,
			Emotion = entity.Emotion,
			Eyes = entity.Eyes,
			Glasses = entity.Glasses,
			Mask = entity.Mask,
			Mouth = entity.Mouth,
			Similarity = entity.Similarity,
			Race = entity.Race,
			Sex = entity.Sex,
        };
    }
}
