/*
 * Copies the twelve scalar columns of SkSafekeeper to and from a DTO through implicit operators
 * that map null to null and otherwise build a new object. SafeKeeperType and all six collections
 * are dropped, so an entity rebuilt from a DTO has SafeKeeperType null and every collection empty,
 * keeping only SafeKeeperTypeId and ParentId as links.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkSafekeeperAutoDTO
{
    public Guid Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int CellsCount { get; set; }

    /// <summary>
    /// CellsState keeps its null across the conversion; a null is not turned into 0.
    /// </summary>
    public long? CellsState { get; set; }

    public string? IpAddress { get; set; }

    public bool IsDeleted { get; set; }

    public int SafeKeeperTypeId { get; set; }

    public int CellShift { get; set; }

    public Guid? ParentId { get; set; }

    public string? ControllerIp { get; set; }

    public bool IsNewKeeper { get; set; }

    public int StorageTime { get; set; }

    /// <summary>
    /// No checks are made on the values: CellsCount, CellShift and StorageTime pass through
    /// unchanged, including zero or negative numbers.
    /// </summary>
    public static implicit operator SkSafekeeperAutoDTO?(SkSafekeeper? entity)
    {
        if (entity is null) return null;
        return new SkSafekeeperAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            CellsCount = entity.CellsCount,
            CellsState = entity.CellsState,
            IpAddress = entity.IpAddress,
            IsDeleted = entity.IsDeleted,
            SafeKeeperTypeId = entity.SafeKeeperTypeId,
            CellShift = entity.CellShift,
            ParentId = entity.ParentId,
            ControllerIp = entity.ControllerIp,
            IsNewKeeper = entity.IsNewKeeper,
            StorageTime = entity.StorageTime
        };
    }

    public static implicit operator SkSafekeeper?(SkSafekeeperAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkSafekeeper
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            CellsCount = entity.CellsCount,
            CellsState = entity.CellsState,
            IpAddress = entity.IpAddress,
            IsDeleted = entity.IsDeleted,
            SafeKeeperTypeId = entity.SafeKeeperTypeId,
            CellShift = entity.CellShift,
            ParentId = entity.ParentId,
            ControllerIp = entity.ControllerIp,
            IsNewKeeper = entity.IsNewKeeper,
            StorageTime = entity.StorageTime
        };
    }
}
