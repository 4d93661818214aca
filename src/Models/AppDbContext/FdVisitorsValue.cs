/*
 * Holds twelve integer values tied to one FdVisitorsPhoto through VisitorPhotoId, with
 * VisitorPhoto as the related object.
 */
namespace Service.Models.AppDbContext;

public partial class FdVisitorsValue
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
    /// FdVisitorsValueAutoDTO does not carry this reference; only VisitorPhotoId crosses a
    /// conversion.
    /// </summary>
    public virtual FdVisitorsPhoto VisitorPhoto { get; set; }
}
