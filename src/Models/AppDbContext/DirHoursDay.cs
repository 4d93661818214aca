/*
 * A single-field record holding one integer hour value.
 */
namespace Service.Models.AppDbContext;

public class DirHoursDay
{
    public int HourValue { get; set; }
}
