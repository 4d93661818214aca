/*
 * Row keyed by Id that holds an Rfid string, optional name parts, an IsDeleted flag and the
 * OwnerId of its Owner. It is the parent of master history entries, of safekeeper links in
 * SkSafekeepersMastersRfid and of SkVendingBook rows, and each of these collections starts as an
 * empty list.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkMastersRfid
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Rfid { get; set; } = null!;

    public string? LastName { get; set; }

    public string? FirstName { get; set; }

    public string? SecondName { get; set; }

    public bool IsDeleted { get; set; }

    public Guid OwnerId { get; set; }

    public virtual Owner Owner { get; set; } = null!;

    public virtual ICollection<SkHistoryMaster> SkHistoryMasters { get; set; } = new List<SkHistoryMaster>();

    public virtual ICollection<SkSafekeepersMastersRfid> SkSafekeepersMastersRfids { get; set; } = new List<SkSafekeepersMastersRfid>();

    public virtual ICollection<SkVendingBook> SkVendingBooks { get; set; } = new List<SkVendingBook>();
}
