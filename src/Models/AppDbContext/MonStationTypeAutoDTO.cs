/*
 * Flat Id-and-Name copy of MonStationType, with implicit conversions both ways so either type
 * assigns to the other without a cast.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationTypeAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public static implicit operator MonStationTypeAutoDTO(MonStationType entity)
    {
        if(entity == null) return null;

        return new MonStationTypeAutoDTO()
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }

    public static implicit operator MonStationType(MonStationTypeAutoDTO entity)
    {
        // Null gives null; the new entity's MonStations list starts empty, since the DTO carries
        // no stations.
        if(entity == null) return null;

        return new MonStationType()
        {
            Id = entity.Id,
            Name = entity.Name
        };
    }
}
