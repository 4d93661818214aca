/*
 * Records one use of a KpiService at a given time by a login, with an optional reader, holding
 * both ids and related objects.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class KpiServiceHistory
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int LoginId { get; set; }

    /// <summary>
    /// Nullable, so a history entry can exist with no reader while LoginId and ServiceId are always
    /// present.
    /// </summary>
    public int? ReaderId { get; set; }

    public int ServiceId { get; set; }

    public virtual AuthLogin Login { get; set; }

    public virtual RdrReader Reader { get; set; }

    public virtual KpiService Service { get; set; }
}
