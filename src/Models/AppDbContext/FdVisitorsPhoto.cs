/*
 * One visitor photo taken by a camera, with required photo bytes, an optional reader, and optional
 * linked full-cadre and value records.
 */
using System;

namespace Service.Models.AppDbContext;

public class FdVisitorsPhoto
{
    public int Id { get; set; }

    public int CameraId { get; set; }

    public int? ReaderId { get; set; }

    public DateTime DateCreated { get; set; }

    public byte[] Photo { get; set; } = null!;

    public virtual FdDeviceCamera Camera { get; set; } = null!;

    public virtual FdVisitorsFullCadre? FdVisitorsFullCadre { get; set; }

    public virtual FdVisitorsValue? FdVisitorsValue { get; set; }

    public virtual RdrReader? Reader { get; set; }
}
