/*
 * Holds a named type for KpiService objects, with their list starting empty.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class KpiServicesType
{
    public int Id { get; set; }

    public string Name { get; set; }

    public virtual ICollection<KpiService> KpiServices { get; set; } = new List<KpiService>();
}
