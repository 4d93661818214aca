/*
 * Converts KpiServicesType to and from a flat DTO of Id and Name through implicit operators; a
 * null source maps to null.
 */
namespace Service.Models.AppDbContext;

public partial class KpiServicesTypeAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; }

	public static implicit operator KpiServicesTypeAutoDTO(KpiServicesType entity)
    {
        if (entity == null)
            return null;
        return new KpiServicesTypeAutoDTO
        {
            Id = entity.Id,
			Name = entity.Name,
        };
    }

    /// <summary>
    /// The new KpiServicesType starts with an empty KpiServices list, so services on the original
    /// entity are not carried through the DTO.
    /// </summary>
    public static implicit operator KpiServicesType(KpiServicesTypeAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new KpiServicesType
        {
            Id = entity.Id,
            Name = entity.Name,
        };
    }
}
