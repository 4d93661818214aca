/*
 * Return record at a station cell, with StationId, PatronId and MasterId as plain key fields and
 * no navigations for them. DateClosed is nullable, and the return's lines are SkReturnsBody rows.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkReturn
{
    public int Id { get; set; }

    public Guid StationId { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime? DateClosed { get; set; }

    public int CellNumber { get; set; }

    public int PatronId { get; set; }

    public int? MasterId { get; set; }

    public virtual ICollection<SkReturnsBody> SkReturnsBodies { get; set; } = new List<SkReturnsBody>();
}
