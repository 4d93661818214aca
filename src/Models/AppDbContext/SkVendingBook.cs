/*
 * Row for a book code and name at a vending station, which is an SkSafekeeper reached through
 * VendingStationId, tied to an SkMastersRfid by MasterId. DateIn is required, while CellNumber and
 * DateOut are optional.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkVendingBook
{
    public int Id { get; set; }

    public Guid VendingStationId { get; set; }

    public int? CellNumber { get; set; }

    public string? BookCode { get; set; }

    public string? BookName { get; set; }

    public int MasterId { get; set; }

    public string? UserCode { get; set; }

    public DateTime DateIn { get; set; }

    public DateTime? DateOut { get; set; }

    public virtual SkMastersRfid Master { get; set; } = null!;

    public virtual SkSafekeeper VendingStation { get; set; } = null!;
}
