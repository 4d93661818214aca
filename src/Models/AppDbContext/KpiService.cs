/*
 * Holds a named service for one library, with an auth-required flag, an optional type, an
 * IsDeleted flag and a history list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class KpiService
{
    public int Id { get; set; }

    public string Name { get; set; }

    public bool IsAuthRequired { get; set; }

    /// <summary>
    /// Nullable, so a service may have no type, in which case Type is also expected to be absent.
    /// </summary>
    public int? TypeId { get; set; }

    public bool IsDeleted { get; set; }

    public Guid LibraryId { get; set; }

    public virtual LibLibrary Library { get; set; }

    public virtual KpiServicesType Type { get; set; }

    public virtual ICollection<KpiServiceHistory> KpiServiceHistories { get; set; } = new List<KpiServiceHistory>();
}
