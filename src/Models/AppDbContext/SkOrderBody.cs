/*
 * Line of an SkOrder naming one book by BookRfid; IsVerified and IsProcessed each have a matching
 * nullable date, and ModifierId is a plain nullable int with no navigation property.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkOrderBody
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string BookRfid { get; set; } = null!;

    public string? BookInfo { get; set; }

    public bool IsVerified { get; set; }

    public int OrderId { get; set; }

    public DateTime? DateVerified { get; set; }

    public bool IsProcessed { get; set; }

    public DateTime? DateProcessed { get; set; }

    public int? ModifierId { get; set; }

    public virtual SkOrder Order { get; set; } = null!;
}
