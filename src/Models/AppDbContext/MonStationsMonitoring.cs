/*
 * Records a monitoring entry for one station, with its own Id and creation time.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class MonStationsMonitoring
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public Guid StationId { get; set; }

    public virtual MonStation Station { get; set; } = null!;
}
