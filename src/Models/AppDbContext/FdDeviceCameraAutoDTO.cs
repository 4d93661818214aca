/*
 * Flat copy of a camera with implicit conversions both ways that copy all thirteen scalar fields,
 * including credentials and the image settings, but not the device, logs or visitor photos.
 */
using System;

namespace Service.Models.AppDbContext;

public class FdDeviceCameraAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public int DeviceId { get; set; }

    public int ChannelNo { get; set; }

    public string Login { get; set; } = null!;

    public string Password { get; set; } = null!;

    public bool IsActive { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// ChannelNo, Ip and the three image settings are all copied whatever IsUsb says; the
    /// conversions do no filtering on it.
    /// </summary>
    public bool IsUsb { get; set; }

    /// <summary>
    /// Для USB-камер (в этом случае ChannelNo не нужно заполнять, так как он не используется)
    /// </summary>
    public string Ip { get; set; } = null!;

    /// <summary>
    /// Яркость изображения (для USB-камер)
    /// </summary>
    public int Brightness { get; set; }

    /// <summary>
    /// Контраст изображения (для USB-камер)
    /// </summary>
    public int Contrast { get; set; }

    /// <summary>
    /// Резкость (для USB-камер)
    /// </summary>
    public int Sharpness { get; set; }

    public static implicit operator FdDeviceCameraAutoDTO(FdDeviceCamera entity)
    {
        // A null camera converts to null, so no exception is raised when the source is missing.
        if (entity is null) return null!;
        return new FdDeviceCameraAutoDTO()
        {
            Id = entity.Id,
            Name = entity.Name,
            DeviceId = entity.DeviceId,
            ChannelNo = entity.ChannelNo,
            Login = entity.Login,
            Password = entity.Password,
            IsActive = entity.IsActive,
            DateCreated = entity.DateCreated,
            IsUsb = entity.IsUsb,
            Ip = entity.Ip,
            Brightness = entity.Brightness,
            Contrast = entity.Contrast,
            Sharpness = entity.Sharpness,
        };
    }

    public static implicit operator FdDeviceCamera(FdDeviceCameraAutoDTO entity)
    {
        if (entity is null) return null!;
        // The entity built here has a null Device and new empty FdLogs and FdVisitorsPhotos lists;
        // only DeviceId still links it to its device, for example DeviceId 3 stays 3 while Device
        // is null.
        return new FdDeviceCamera()
        {
            Id = entity.Id,
            Name = entity.Name,
            DeviceId = entity.DeviceId,
            ChannelNo = entity.ChannelNo,
            Login = entity.Login,
            Password = entity.Password,
            IsActive = entity.IsActive,
            DateCreated = entity.DateCreated,
            IsUsb = entity.IsUsb,
            Ip = entity.Ip,
            Brightness = entity.Brightness,
            Contrast = entity.Contrast,
            Sharpness = entity.Sharpness,
        };
    }
}
