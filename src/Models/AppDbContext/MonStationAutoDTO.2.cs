using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationAutoDTO
{
    public Guid Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Name { get; set; } = null!;

    public int StationTypeId { get; set; }

    public DateTime? LastUpdate { get; set; }

    public string Sn { get; set; } = null!;

#nullable enable
    /// <summary>
    /// The nullable context is enabled only around these members, so "?" here marks reference
    /// nullability on purpose. Fields outside these regions get no nullability warnings.
    /// </summary>
    public int? DeviceCameraId { get; set; }
#nullable disable

    public Guid LibraryId { get; set; }

#nullable enable
    public DateTime? MonitorPart1 { get; set; }

    public DateTime? MonitorPart2 { get; set; }

    public DateTime? MonitorPart3 { get; set; }

    public DateTime? MonitorPart4 { get; set; }

    public DateTime? MonitorPart5 { get; set; }

    public DateTime? MonitorPart6 { get; set; }

    public DateTime? MonitorPart7 { get; set; }

    public DateTime? MonitorPart8 { get; set; }

    public DateTime? MonitorPart9 { get; set; }

    public string? Coordinates { get; set; }

    public string? Ip { get; set; }

    public DateTime? MonitorPart10 { get; set; }

    public DateTime? MonitorPart11 { get; set; }
#nullable disable

    /// <summary>
    /// Copies each column one by one. A null entity gives a null DTO, so callers must null-check
    /// the result. The MonStation navigation properties are not carried over.
    /// </summary>
    public static implicit operator MonStationAutoDTO(MonStation entity)
    {
        if(entity == null) return null;

        // Any column added to MonStation must be added here and in the reverse operator below.
        // Otherwise it is silently lost in one direction.
        return new MonStationAutoDTO()
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Name = entity.Name,
            StationTypeId = entity.StationTypeId,
            LastUpdate = entity.LastUpdate,
            Sn = entity.Sn,
            DeviceCameraId = entity.DeviceCameraId,
            LibraryId = entity.LibraryId,
            MonitorPart1 = entity.MonitorPart1,
            MonitorPart2 = entity.MonitorPart2,
            MonitorPart3 = entity.MonitorPart3,
            MonitorPart4 = entity.MonitorPart4,
            MonitorPart5 = entity.MonitorPart5,
            MonitorPart6 = entity.MonitorPart6,
            MonitorPart7 = entity.MonitorPart7,
            MonitorPart8 = entity.MonitorPart8,
            MonitorPart9 = entity.MonitorPart9,
            Coordinates = entity.Coordinates,
            Ip = entity.Ip,
            MonitorPart10 = entity.MonitorPart10,
            MonitorPart11 = entity.MonitorPart11
        };
    }

    /// <summary>
    /// Builds a new, detached MonStation with only scalar columns set. Its navigations keep the
    /// entity's defaults, and a null DTO yields null.
    /// </summary>
    public static implicit operator MonStation(MonStationAutoDTO entity)
    {
        if(entity == null) return null;

        return new MonStation()
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Name = entity.Name,
            StationTypeId = entity.StationTypeId,
            LastUpdate = entity.LastUpdate,
            Sn = entity.Sn,
            DeviceCameraId = entity.DeviceCameraId,
            LibraryId = entity.LibraryId,
            MonitorPart1 = entity.MonitorPart1,
            MonitorPart2 = entity.MonitorPart2,
            MonitorPart3 = entity.MonitorPart3,
            MonitorPart4 = entity.MonitorPart4,
            MonitorPart5 = entity.MonitorPart5,
            MonitorPart6 = entity.MonitorPart6,
            MonitorPart7 = entity.MonitorPart7,
            MonitorPart8 = entity.MonitorPart8,
            MonitorPart9 = entity.MonitorPart9,
            Coordinates = entity.Coordinates,
            Ip = entity.Ip,
            MonitorPart10 = entity.MonitorPart10,
            MonitorPart11 = entity.MonitorPart11
        };
    }
}
