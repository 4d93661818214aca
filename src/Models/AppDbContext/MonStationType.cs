/*
 * Named station type whose MonStations collection starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class MonStationType
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<MonStation> MonStations { get; set; } = new List<MonStation>();
}
