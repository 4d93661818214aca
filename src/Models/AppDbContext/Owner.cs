/*
 * Owner record with a name, optional address, version, an InternalId that ties it to an Internal
 * record, and an optional FirmId.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class Owner
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    public string? Address { get; set; }

    public DateTime DateCreated { get; set; }

    public int Version { get; set; }

    public string? Ts1 { get; set; }

    public Guid InternalId { get; set; }

    public int? FirmId { get; set; }

    public bool IsUseEkp { get; set; }

    public virtual Internal Internal { get; set; } = null!;

    /// <summary>
    /// The four collections below start as empty lists rather than null, so they can be iterated on
    /// a freshly created Owner.
    /// </summary>
    public virtual ICollection<LibLibrary> LibLibraries { get; set; } = new List<LibLibrary>();

    public virtual ICollection<MonStationsBannersTask> MonStationsBannersTasks { get; set; } = new List<MonStationsBannersTask>();

    public virtual ICollection<RdrReader> RdrReaders { get; set; } = new List<RdrReader>();

    public virtual ICollection<SkMastersRfid> SkMastersRfids { get; set; } = new List<SkMastersRfid>();
}
