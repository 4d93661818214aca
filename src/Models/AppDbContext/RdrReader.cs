/*
 * Record with a name, creation time, optional codes, serial number, email, language and font size
 * ids, an IsRfidCodeValid flag, a comment, and an optional link to an Owner.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class RdrReader
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Name { get; set; } = null!;

    public string? AbisCode { get; set; }

    public string? RfidCode { get; set; }

    public string? SerialNumber { get; set; }

    public string? Email { get; set; }

    public int? LangId { get; set; }

    public int? FontsizeId { get; set; }

    public bool IsRfidCodeValid { get; set; }

    /// <summary>
    /// Nullable, so an RdrReader can exist without an owner, and the Owner navigation is declared
    /// nullable to match.
    /// </summary>
    public Guid? OwnerId { get; set; }

    public string? Comment { get; set; }

    public virtual Owner? Owner { get; set; }

    /// <summary>
    /// The four collections start as empty lists rather than null.
    /// </summary>
    public virtual ICollection<FdVisitorsPhoto> FdVisitorsPhotos { get; set; } = new List<FdVisitorsPhoto>();

    public virtual ICollection<KpiServiceHistory> KpiServiceHistories { get; set; } = new List<KpiServiceHistory>();

    public virtual ICollection<LibBookUserRating> LibBookUserRatings { get; set; } = new List<LibBookUserRating>();

    public virtual ICollection<RdrReaderPhoto> RdrReaderPhotos { get; set; } = new List<RdrReaderPhoto>();
}
