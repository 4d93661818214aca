/*
 * Named type that SkSafekeeper rows refer to through SafeKeeperTypeId; the SkSafekeepers list
 * starts empty.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkSafekeeperType
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<SkSafekeeper> SkSafekeepers { get; set; } = new List<SkSafekeeper>();
}
