/*
 * Copies every scalar field of MonStationsBanner but not the Login and task navigations, with
 * implicit conversions in both directions; each conversion builds a new object and turns null into
 * null.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationsBannerAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public DateTime? PeriodFrom { get; set; }

    public DateTime? PeriodTo { get; set; }

    public int Interval { get; set; }

    /// <summary>
    /// Conversion assigns the array reference, so the DTO and entity share the same bytes; changing
    /// an element through one shows in the other.
    /// </summary>
    public byte[]? Image { get; set; }

    public bool IsDeleted { get; set; }

    public int LoginId { get; set; }

    public bool IsEnabled { get; set; }

    public static implicit operator MonStationsBannerAutoDTO(MonStationsBanner entity)
    {
        // Null gives null rather than throwing.
        if(entity == null) return null;

        return new MonStationsBannerAutoDTO()
        {
            Id = entity.Id,
            Name = entity.Name,
            DateCreated = entity.DateCreated,
            PeriodFrom = entity.PeriodFrom,
            PeriodTo = entity.PeriodTo,
            Interval = entity.Interval,
            Image = entity.Image,
            IsDeleted = entity.IsDeleted,
            LoginId = entity.LoginId,
            IsEnabled = entity.IsEnabled
        };
    }

    public static implicit operator MonStationsBanner(MonStationsBannerAutoDTO entity)
    {
        if(entity == null) return null;

        // The new entity's Login is null and its task list empty; only LoginId keeps the link to
        // the login.
        return new MonStationsBanner()
        {
            Id = entity.Id,
            Name = entity.Name,
            DateCreated = entity.DateCreated,
            PeriodFrom = entity.PeriodFrom,
            PeriodTo = entity.PeriodTo,
            Interval = entity.Interval,
            Image = entity.Image,
            IsDeleted = entity.IsDeleted,
            LoginId = entity.LoginId,
            IsEnabled = entity.IsEnabled
        };
    }
}
