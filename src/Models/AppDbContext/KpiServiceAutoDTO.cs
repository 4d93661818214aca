/*
 * Converts KpiService to and from a flat DTO of its six scalar fields through implicit operators
 * that copy each value and map null to null. Library, Type and the history list are not carried.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class KpiServiceAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; }

    public bool IsAuthRequired { get; set; }

    public int? TypeId { get; set; }

    /// <summary>
    /// Copied in both directions like any other field; the conversions do not skip or filter
    /// services marked deleted.
    /// </summary>
    public bool IsDeleted { get; set; }

    public Guid LibraryId { get; set; }

	public static implicit operator KpiServiceAutoDTO(KpiService entity)
    {
        if (entity == null)
            return null;
        return new KpiServiceAutoDTO
        {
            Id = entity.Id,
			Name = entity.Name,
			IsAuthRequired = entity.IsAuthRequired,
			TypeId = entity.TypeId,
			IsDeleted = entity.IsDeleted,
			LibraryId = entity.LibraryId,
        };
    }
	
	/// <summary>
	/// The new KpiService gets null Library and Type and an empty history list, so only LibraryId
	/// and TypeId link it after a round trip.
	/// </summary>
	public static implicit operator KpiService(KpiServiceAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new KpiService
        {
            Id = entity.Id,
			Name = entity.Name,
			IsAuthRequired = entity.IsAuthRequired,
			TypeId = entity.TypeId,
			IsDeleted = entity.IsDeleted,
			LibraryId = entity.LibraryId,
        };
    }
}
