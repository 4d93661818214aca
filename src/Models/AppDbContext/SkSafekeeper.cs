/*
 * Safekeeper unit keyed by a Guid, with a cell count, a nullable CellsState, two address strings,
 * a type and an optional ParentId. History, master history, orders, master-card links, storage
 * cells and vending books all hang off it as collections that start empty, and SkVendingBook
 * refers to it as VendingStation.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkSafekeeper
{
    public Guid Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int CellsCount { get; set; }

    public long? CellsState { get; set; }

    public string? IpAddress { get; set; }

    public bool IsDeleted { get; set; }

    public int SafeKeeperTypeId { get; set; }

    public int CellShift { get; set; }

    /// <summary>
    /// ParentId is a bare Guid? with no navigation here, so the parent safekeeper is not reachable
    /// through this class.
    /// </summary>
    public Guid? ParentId { get; set; }

    public string? ControllerIp { get; set; }

    public bool IsNewKeeper { get; set; }

    public int StorageTime { get; set; }

    public virtual SkSafekeeperType SafeKeeperType { get; set; } = null!;

    public virtual ICollection<SkHistory> SkHistories { get; set; } = new List<SkHistory>();

    public virtual ICollection<SkHistoryMaster> SkHistoryMasters { get; set; } = new List<SkHistoryMaster>();

    public virtual ICollection<SkOrder> SkOrders { get; set; } = new List<SkOrder>();

    public virtual ICollection<SkSafekeepersMastersRfid> SkSafekeepersMastersRfids { get; set; } = new List<SkSafekeepersMastersRfid>();

    public virtual ICollection<SkStorageCell> SkStorageCells { get; set; } = new List<SkStorageCell>();

    public virtual ICollection<SkVendingBook> SkVendingBooks { get; set; } = new List<SkVendingBook>();
}
