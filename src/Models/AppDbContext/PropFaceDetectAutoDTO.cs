/*
 * Scalar copy of PropFaceDetect, leaving out Login, with implicit conversions both ways that
 * return null for null and otherwise copy the seven fields into a new object.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class PropFaceDetectAutoDTO
{
    public int LoginId { get; set; }

    public int? CameraId { get; set; }

    /// <summary>
    /// The three strings are initialised with null! so they start null despite being non-nullable;
    /// a DTO built by hand must set them, or null is copied to the entity.
    /// </summary>
    public string CameraAddress { get; set; } = null!;

    public string RegistratorAddress { get; set; } = null!;

    public int? RegistratorPort { get; set; }

    public int? CameraChannel { get; set; }

    public string RegistratorLogin { get; set; } = null!;

    public static implicit operator PropFaceDetectAutoDTO(PropFaceDetect entity)
    {
        if(entity == null) return null;

        return new PropFaceDetectAutoDTO()
        {
            LoginId = entity.LoginId,
            CameraId = entity.CameraId,
            CameraAddress = entity.CameraAddress,
            RegistratorAddress = entity.RegistratorAddress,
            RegistratorPort = entity.RegistratorPort,
            CameraChannel = entity.CameraChannel,
            RegistratorLogin = entity.RegistratorLogin
        };
    }

    public static implicit operator PropFaceDetect(PropFaceDetectAutoDTO entity)
    {
        if(entity == null) return null;

        // Login on the new entity is null; LoginId is the only link to the login.
        return new PropFaceDetect()
        {
            LoginId = entity.LoginId,
            CameraId = entity.CameraId,
            CameraAddress = entity.CameraAddress,
            RegistratorAddress = entity.RegistratorAddress,
            RegistratorPort = entity.RegistratorPort,
            CameraChannel = entity.CameraChannel,
            RegistratorLogin = entity.RegistratorLogin
        };
    }
}
