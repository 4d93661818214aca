using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

/// <summary>
/// A camera on a device, addressed either by channel number or, for USB cameras, by its own IP.
/// </summary>
public class FdDeviceCamera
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
    /// When set, Ip and the image settings apply and ChannelNo is ignored.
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

    public virtual FdDevice Device { get; set; } = null!;

    public virtual ICollection<FdLog> FdLogs { get; set; } = new List<FdLog>();

    public virtual ICollection<FdVisitorsPhoto> FdVisitorsPhotos { get; set; } = new List<FdVisitorsPhoto>();
}
