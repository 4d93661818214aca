/*
 * Mirror of MonStationsConfig with the same three fields and implicit conversions both ways; each
 * conversion copies StationId, Config and DateCreated into a new object.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationsConfigAutoDTO
{
    public Guid StationId { get; set; }

    public string Config { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public static implicit operator MonStationsConfigAutoDTO(MonStationsConfig entity)
    {
        // Null converts to null, so a missing config stays missing instead of throwing.
        if(entity == null) return null;

        return new MonStationsConfigAutoDTO()
        {
            StationId = entity.StationId,
            Config = entity.Config,
            DateCreated = entity.DateCreated
        };
    }

    public static implicit operator MonStationsConfig(MonStationsConfigAutoDTO entity)
    {
        // Same null rule in the reverse direction.
        if(entity == null) return null;

        return new MonStationsConfig()
        {
            StationId = entity.StationId,
            Config = entity.Config,
            DateCreated = entity.DateCreated
        };
    }
}
