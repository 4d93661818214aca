/*
 * Id-only copy of MonStationsBannersTask whose implicit conversions move the three ids and the
 * creation time in either direction and drop the Banner, Owner and Station navigations.
 */
using System.ComponentModel.DataAnnotations;
namespace Service.Models.AppDbContext;

public partial class MonStationsBannersTaskAutoDTO
{
    public int BannerId { get; set; }

    public Guid StationId { get; set; }

    public DateTime DateCreated { get; set; }

    public Guid OwnerId { get; set; }

    public static implicit operator MonStationsBannersTaskAutoDTO(MonStationsBannersTask entity)
    {
        if(entity == null) return null;

        return new MonStationsBannersTaskAutoDTO()
        {
            BannerId = entity.BannerId,
            StationId = entity.StationId,
            DateCreated = entity.DateCreated,
            OwnerId = entity.OwnerId
        };
    }

    public static implicit operator MonStationsBannersTask(MonStationsBannersTaskAutoDTO entity)
    {
        // Null gives null; on the new entity the three navigations are null, so code that reads
        // them must load or set them first.
        if(entity == null) return null;

        return new MonStationsBannersTask()
        {
            BannerId = entity.BannerId,
            StationId = entity.StationId,
            DateCreated = entity.DateCreated,
            OwnerId = entity.OwnerId
        };
    }
}
