/*
 * Converts KpiServiceHistory to and from a flat DTO of Id, DateCreated, LoginId, ReaderId and
 * ServiceId through implicit operators that map null to null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class KpiServiceHistoryAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int LoginId { get; set; }

    /// <summary>
    /// A null ReaderId stays null through both conversions rather than becoming 0.
    /// </summary>
    public int? ReaderId { get; set; }

    public int ServiceId { get; set; }

	public static implicit operator KpiServiceHistoryAutoDTO(KpiServiceHistory entity)
    {
        if (entity == null)
            return null;
        return new KpiServiceHistoryAutoDTO
        {
            Id = entity.Id,
			DateCreated = entity.DateCreated,
			LoginId = entity.LoginId,
			ReaderId = entity.ReaderId,
			ServiceId = entity.ServiceId,
        };
    }
	
	/// <summary>
	/// The new entity's Login, Reader and Service references are null, so only the three ids link
	/// it to related records.
	/// </summary>
	public static implicit operator KpiServiceHistory(KpiServiceHistoryAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new KpiServiceHistory
        {
            Id = entity.Id,
			DateCreated = entity.DateCreated,
			LoginId = entity.LoginId,
			ReaderId = entity.ReaderId,
			ServiceId = entity.ServiceId,
        };
    }
}
