/*
 * Holds up to two optional byte arrays for one visitor photo, keyed by VisitorPhotoId.
 */
namespace Service.Models.AppDbContext;

public class FdVisitorsFullCadre
{
    public int VisitorPhotoId { get; set; }

    public byte[]? FullCadre { get; set; }

    public byte[]? FullCadre2 { get; set; }

    public virtual FdVisitorsPhoto VisitorPhoto { get; set; } = null!;
}
