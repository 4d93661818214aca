/*
 * Mirrors UpdVersionDescription, with implicit conversions in both directions that copy VersionId
 * and Description and map null to null, so either type can be assigned where the other is
 * expected.
 */
namespace Service.Models.AppDbContext;

public class UpdVersionDescriptionAutoDTO
{
    public int VersionId { get; set; }

    public string Description { get; set; }

    public static implicit operator UpdVersionDescriptionAutoDTO(UpdVersionDescription entity)
    {
        if (entity == null) return null; else
            return new UpdVersionDescriptionAutoDTO { VersionId = entity.VersionId, Description = entity.Description };
    }
    public static implicit operator UpdVersionDescription(UpdVersionDescriptionAutoDTO entity)
    {
        if (entity == null) return null; else
            return new UpdVersionDescription { VersionId = entity.VersionId, Description = entity.Description };
    }

}
