/*
 * Per-login camera and registrator settings: optional camera id, channel and registrator port,
 * required address and login strings, and the Login navigation.
 */
namespace Service.Models.AppDbContext;

public partial class PropFaceDetect
{
    public int LoginId { get; set; }

    public int? CameraId { get; set; }

    public string CameraAddress { get; set; } = null!;

    public string RegistratorAddress { get; set; } = null!;

    public int? RegistratorPort { get; set; }

    public int? CameraChannel { get; set; }

    public string RegistratorLogin { get; set; } = null!;

    public virtual AuthLogin Login { get; set; } = null!;
}
