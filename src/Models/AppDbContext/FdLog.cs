/*
 * A log entry for a device, optionally naming one of its cameras, with an integer log type, a time
 * and an optional message.
 */
using System;

namespace Service.Models.AppDbContext;

public class FdLog
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public int? DeviceCameraId { get; set; }

    public int LogType { get; set; }

    public DateTime DateCreated { get; set; }

    public string? Message { get; set; }

    public virtual FdDevice Device { get; set; } = null!;

    public virtual FdDeviceCamera? DeviceCamera { get; set; }
}
