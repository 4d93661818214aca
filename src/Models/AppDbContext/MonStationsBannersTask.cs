/*
 * Links one banner to one station and one owner through BannerId, StationId and OwnerId, each
 * matched by a navigation, plus a creation time.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class MonStationsBannersTask
{
    public int BannerId { get; set; }

    public Guid StationId { get; set; }

    public DateTime DateCreated { get; set; }

    public Guid OwnerId { get; set; }

    public virtual MonStationsBanner Banner { get; set; } = null!;

    public virtual Owner Owner { get; set; } = null!;

    public virtual MonStation Station { get; set; } = null!;
}
