/*
 * Banner record with an optional period, an interval, optional image bytes and enabled and deleted
 * flags; it points to one AuthLogin through LoginId and holds its station tasks.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class MonStationsBanner
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public DateTime? PeriodFrom { get; set; }

    public DateTime? PeriodTo { get; set; }

    public int Interval { get; set; }

    public byte[]? Image { get; set; }

    public bool IsDeleted { get; set; }

    public int LoginId { get; set; }

    public bool IsEnabled { get; set; }

    public virtual AuthLogin Login { get; set; } = null!;

    /// <summary>
    /// Starts as an empty list, never null.
    /// </summary>
    public virtual ICollection<MonStationsBannersTask> MonStationsBannersTasks { get; set; } = new List<MonStationsBannersTask>();
}
