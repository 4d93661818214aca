using Service.Models.AppDbContext;

namespace Service.Controllers.Web.Base.Models;

/// <summary>
/// All settings groups of a login at once: what api/Login/Settings returns and api/Settings takes.
/// </summary>
public class SettingsDTO
{
    public PropAisGet_Result AIS { get; set; }
    public PropCommonGet_Result Common { get; set; }
    public PropEmailGet_Result Email { get; set; }
    public PropFaceDetectGet_Result FaceDetect { get; set; }
    public PropProxyGet_Result Proxy { get; set; }
}
