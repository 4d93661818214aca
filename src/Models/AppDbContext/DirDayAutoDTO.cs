/*
 * Wraps the single DayValue of a day record and converts implicitly both ways, returning null for
 * a null source.
 */
using System;

namespace Service.Models.AppDbContext;

public class DirDayAutoDTO
{
    public DateTime DayValue { get; set; }

    public static implicit operator DirDayAutoDTO(DirDay entity)
    {
        if (entity is null) return null!;
        return new DirDayAutoDTO()
        {
            DayValue = entity.DayValue,
        };
    }

    /// <summary>
    /// DateTime is a value type, so the new entity gets its own copy of DayValue.
    /// </summary>
    public static implicit operator DirDay(DirDayAutoDTO entity)
    {
        if (entity is null) return null!;
        return new DirDay()
        {
            DayValue = entity.DayValue,
        };
    }
}
