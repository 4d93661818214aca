/*
 * Copies a log entry's six scalar fields to and from the DTO by implicit conversion, with null in
 * giving null out.
 */
using System;

namespace Service.Models.AppDbContext;

public class FdLogAutoDTO
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    /// <summary>
    /// Nullable, so an entry without a camera converts with DeviceCameraId still null.
    /// </summary>
    public int? DeviceCameraId { get; set; }

    public int LogType { get; set; }

    public DateTime DateCreated { get; set; }

    public string? Message { get; set; }

    public static implicit operator FdLogAutoDTO(FdLog entity)
    {
        if (entity is null) return null!;
        return new FdLogAutoDTO()
        {
            Id = entity.Id,
            DeviceId = entity.DeviceId,
            DeviceCameraId = entity.DeviceCameraId,
            LogType = entity.LogType,
            DateCreated = entity.DateCreated,
            Message = entity.Message,
        };
    }

    public static implicit operator FdLog(FdLogAutoDTO entity)
    {
        if (entity is null) return null!;
        // The entity built from the DTO has null Device and DeviceCamera, keeping only the ids.
        return new FdLog()
        {
            Id = entity.Id,
            DeviceId = entity.DeviceId,
            DeviceCameraId = entity.DeviceCameraId,
            LogType = entity.LogType,
            DateCreated = entity.DateCreated,
            Message = entity.Message,
        };
    }
}
