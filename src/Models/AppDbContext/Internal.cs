/*
 * Holds one record with a Guid Id, nullable payment fields, five long Last...Id values, dates,
 * text fields, an optional FirmId, a flag, and a list of Owner objects.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public partial class Internal
{
    public Guid Id { get; set; }

    public DateTime? PaymentDate { get; set; }

    public int? PaymentDemoMode { get; set; }

    /// <summary>
    /// These five values are non-nullable longs, so a new instance starts each at 0 until it is
    /// set.
    /// </summary>
    public long LastDeviceDataId { get; set; }

    public long LastGateEventsId { get; set; }

    public long LastGateAlarmsId { get; set; }

    public long LastGateCountersId { get; set; }

    public long LastStationEventsId { get; set; }

    public DateTime? DateBp { get; set; }

    public string NameText { get; set; }

    public DateTime DateCreated { get; set; }

    public string Comment { get; set; }

    public int? FirmId { get; set; }

    public bool IsReaderForInternal { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public virtual ICollection<Owner> Owners { get; set; } = new List<Owner>();
}
