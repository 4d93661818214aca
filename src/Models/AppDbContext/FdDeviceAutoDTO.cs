/*
 * Flat copy of a device with implicit conversions both ways; the ten scalar fields, credentials
 * included, are copied while cameras, logs and library are not.
 */
using System;

namespace Service.Models.AppDbContext;

public class FdDeviceAutoDTO
{
    public int Id { get; set; }

    public string? HardwareId { get; set; }

    public DateTime DateCreated { get; set; }

    public string Ip { get; set; } = null!;

    public int Port { get; set; }

    public string Login { get; set; } = null!;

    public string Password { get; set; } = null!;

    public DateTime? DateLastOnline { get; set; }

    public Guid? LibraryId { get; set; }

    /// <summary>
    /// Последний обработанный ID события (в NVR). Для поиска новых событий
    /// </summary>
    public int LastProcessedId { get; set; }

    public static implicit operator FdDeviceAutoDTO(FdDevice entity)
    {
        // Returns null for a null device rather than throwing, so converting an optional lookup
        // result stays null.
        if (entity is null) return null!;
        return new FdDeviceAutoDTO()
        {
            Id = entity.Id,
            HardwareId = entity.HardwareId,
            DateCreated = entity.DateCreated,
            Ip = entity.Ip,
            Port = entity.Port,
            Login = entity.Login,
            Password = entity.Password,
            DateLastOnline = entity.DateLastOnline,
            LibraryId = entity.LibraryId,
            LastProcessedId = entity.LastProcessedId,
        };
    }

    public static implicit operator FdDevice(FdDeviceAutoDTO entity)
    {
        if (entity is null) return null!;
        // The rebuilt entity has empty FdDeviceCameras and FdLogs lists and a null Library, but
        // LibraryId and LastProcessedId keep their values, so a device round-tripped through the
        // DTO keeps its event position but loses loaded cameras and logs.
        return new FdDevice()
        {
            Id = entity.Id,
            HardwareId = entity.HardwareId,
            DateCreated = entity.DateCreated,
            Ip = entity.Ip,
            Port = entity.Port,
            Login = entity.Login,
            Password = entity.Password,
            DateLastOnline = entity.DateLastOnline,
            LibraryId = entity.LibraryId,
            LastProcessedId = entity.LastProcessedId,
        };
    }
}
