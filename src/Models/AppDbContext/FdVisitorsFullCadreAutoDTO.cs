/*
 * Converts the two-array record to and from its DTO implicitly, turning null into null.
 */
namespace Service.Models.AppDbContext;

public class FdVisitorsFullCadreAutoDTO
{
    public int VisitorPhotoId { get; set; }

    public byte[]? FullCadre { get; set; }

    public byte[]? FullCadre2 { get; set; }

    public static implicit operator FdVisitorsFullCadreAutoDTO(FdVisitorsFullCadre entity)
    {
        if (entity is null) return null!;
        // Arrays are assigned by reference, not cloned, so the DTO and entity share the same
        // buffers and a change to one array's bytes shows in the other.
        return new FdVisitorsFullCadreAutoDTO()
        {
            VisitorPhotoId = entity.VisitorPhotoId,
            FullCadre = entity.FullCadre,
            FullCadre2 = entity.FullCadre2,
        };
    }

    public static implicit operator FdVisitorsFullCadre(FdVisitorsFullCadreAutoDTO entity)
    {
        if (entity is null) return null!;
        return new FdVisitorsFullCadre()
        {
            VisitorPhotoId = entity.VisitorPhotoId,
            FullCadre = entity.FullCadre,
            FullCadre2 = entity.FullCadre2,
        };
    }
}
