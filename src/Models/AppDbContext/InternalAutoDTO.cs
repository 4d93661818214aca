/*
 * Mirrors the fourteen scalar fields of Internal in a flat DTO and converts each way through
 * implicit operators. Each operator returns null for a null source and otherwise copies every
 * field one to one into a new object. The Owners list is not carried, so an Internal rebuilt from
 * a DTO starts with an empty Owners list.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class InternalAutoDTO
{
    public Guid Id { get; set; }

    /// <summary>
    /// PaymentDate, PaymentDemoMode, DateBp and FirmId stay nullable here, so a missing value stays
    /// null through both conversions rather than becoming a default.
    /// </summary>
    public DateTime? PaymentDate { get; set; }

    public int? PaymentDemoMode { get; set; }

    /// <summary>
    /// The five Last...Id values are longs on both types, so they copy exactly with no narrowing.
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
	/// Implicit, so it runs on plain assignment with no cast.
	/// </summary>
	public static implicit operator InternalAutoDTO(Internal entity)
    {
        if (entity == null)
            return null;
        return new InternalAutoDTO
        {
            Id = entity.Id,
			PaymentDate = entity.PaymentDate,
			PaymentDemoMode = entity.PaymentDemoMode,
			LastDeviceDataId = entity.LastDeviceDataId,
			LastGateEventsId = entity.LastGateEventsId,
			LastGateAlarmsId = entity.LastGateAlarmsId,
			LastGateCountersId = entity.LastGateCountersId,
			LastStationEventsId = entity.LastStationEventsId,
			DateBp = entity.DateBp,
			NameText = entity.NameText,
			DateCreated = entity.DateCreated,
			Comment = entity.Comment,
			FirmId = entity.FirmId,
			IsReaderForInternal = entity.IsReaderForInternal,
        };
    }
	
	/// <summary>
	/// Builds a new Internal each call; Owners on the result is a fresh empty list, not the owners
	/// of the entity the DTO came from.
	/// </summary>
	public static implicit operator Internal(InternalAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new Internal
        {
            Id = entity.Id,
			PaymentDate = entity.PaymentDate,
			PaymentDemoMode = entity.PaymentDemoMode,
			LastDeviceDataId = entity.LastDeviceDataId,
			LastGateEventsId = entity.LastGateEventsId,
			LastGateAlarmsId = entity.LastGateAlarmsId,
			LastGateCountersId = entity.LastGateCountersId,
			LastStationEventsId = entity.LastStationEventsId,
			DateBp = entity.DateBp,
			NameText = entity.NameText,
			DateCreated = entity.DateCreated,
			Comment = entity.Comment,
			FirmId = entity.FirmId,
			IsReaderForInternal = entity.IsReaderForInternal,
        };
    }
}
