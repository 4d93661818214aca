/*
 * Describes a zone at an entrance that has a direction type and the antennas assigned to it. The
 * flat copy keeps Id, Name and the two foreign keys. Its implicit conversions copy those four
 * values in each direction, turn null into null, and skip the navigations.
 */
namespace Service.Models.AppDbContext;

public class AcsZone
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int EntranceId { get; set; }
    /// <summary>
    /// Points to an AcsDirectionType row by id; a zone rebuilt from the copy has a null
    /// DirectionType and only this id set.
    /// </summary>
    public int DirectionTypeId { get; set; }
    public virtual AcsDirectionType DirectionType { get; set; }
    public virtual AcsEntrance Entrance { get; set; }
    public virtual ICollection<AcsReaderAntenna> AcsReaderAntennas { get; set; } = new List<AcsReaderAntenna>();
}

public class AcsZoneAutoDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int EntranceId { get; set; }
    public int DirectionTypeId { get; set; }
    public static implicit operator AcsZoneAutoDTO(AcsZone entity)
    {
        if (entity == null)
            return null;

        return new AcsZoneAutoDTO
        {
            Id = entity.Id,
            Name = entity.Name,
            EntranceId = entity.EntranceId,
            DirectionTypeId = entity.DirectionTypeId
        };
    }
    /// <summary>
    /// The rebuilt zone also starts with an empty AcsReaderAntennas list and a null Entrance.
    /// </summary>
    public static implicit operator AcsZone(AcsZoneAutoDTO entity)
    {
        if (entity == null)
            return null;

        return new AcsZone
        {
            Id = entity.Id,
            Name = entity.Name,
            EntranceId = entity.EntranceId,
            DirectionTypeId = entity.DirectionTypeId
        };
    }
}
