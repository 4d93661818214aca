/*
 * Named state that SkOrder rows refer to through StateId; SkOrders starts as an empty list.
 */
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class SkOrderState
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<SkOrder> SkOrders { get; set; } = new List<SkOrder>();
}
