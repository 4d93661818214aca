/*
 * Copy of MonStationsMonitoring without the Station navigation, with implicit conversions both
 * ways that turn null into null and otherwise build a new object.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationsMonitoringAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public Guid StationId { get; set; }

    public static implicit operator MonStationsMonitoringAutoDTO(MonStationsMonitoring entity)
    {
        if(entity == null) return null;

        return new MonStationsMonitoringAutoDTO()
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            StationId = entity.StationId
        };
    }

    public static implicit operator MonStationsMonitoring(MonStationsMonitoringAutoDTO entity)
    {
        if(entity == null) return null;

        // The new entity's Station is null; StationId alone identifies the station after
        // conversion.
        return new MonStationsMonitoring()
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            StationId = entity.StationId
        };
    }
}
