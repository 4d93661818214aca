/*
 * Converts a one-field hour record to and from its DTO implicitly, copying HourValue and turning
 * null into null.
 */
namespace Service.Models.AppDbContext;

public class DirHoursDayAutoDTO
{
    public int HourValue { get; set; }

    public static implicit operator DirHoursDayAutoDTO(DirHoursDay entity)
    {
        if (entity is null) return null!;
        return new DirHoursDayAutoDTO()
        {
            HourValue = entity.HourValue,
        };
    }

    /// <summary>
    /// No range check is made, so any int passes through unchanged.
    /// </summary>
    public static implicit operator DirHoursDay(DirHoursDayAutoDTO entity)
    {
        if (entity is null) return null!;
        return new DirHoursDay()
        {
            HourValue = entity.HourValue,
        };
    }
}
