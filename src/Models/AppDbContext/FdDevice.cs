/*
 * A networked device record with address, port, credentials and last-online time, optionally tied
 * to a library, and owning its cameras and log rows.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class FdDevice
{
    public int Id { get; set; }

    public string? HardwareId { get; set; }

    public DateTime DateCreated { get; set; }

    public string Ip { get; set; } = null!;

    public int Port { get; set; }

    public string Login { get; set; } = null!;

    public string Password { get; set; } = null!;

    public DateTime? DateLastOnline { get; set; }

    /// <summary>
    /// Nullable, so a device need not belong to any library.
    /// </summary>
    public Guid? LibraryId { get; set; }

    /// <summary>
    /// Последний обработанный ID события (в NVR). Для поиска новых событий
    /// </summary>
    public int LastProcessedId { get; set; }

    /// <summary>
    /// Both collections start empty, so a new device can take cameras and logs without a null
    /// check.
    /// </summary>
    public virtual ICollection<FdDeviceCamera> FdDeviceCameras { get; set; } = new List<FdDeviceCamera>();

    public virtual ICollection<FdLog> FdLogs { get; set; } = new List<FdLog>();

    public virtual LibLibrary? Library { get; set; }
}
