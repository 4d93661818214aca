namespace Service.Models.AppDbContext;

/// <summary>
/// The modules of the admin panel that a login may see, one row per login.
/// </summary>
public class AuthLoginRolesExt
{
    public int LoginId { get; set; }

    public bool IsViewMonitoring { get; set; }

    public bool IsViewEas { get; set; }

    public bool IsViewSafeKeepers { get; set; }

    public bool IsViewStations { get; set; }

    public bool IsViewSmartShelves { get; set; }

    public bool IsViewDesktopReaders { get; set; }

    public bool IsViewAcs { get; set; }

    public bool IsViewLibrarian { get; set; }

    public bool IsViewBookKeeping { get; set; }

    public bool IsViewReports { get; set; }

    public bool IsViewKpiAnalytic { get; set; }

    public bool IsViewFaceDetect { get; set; }

    public bool IsViewUsers { get; set; }

    public bool IsViewSettings { get; set; }
}
