/*
 * Mirror of MonStationsStatesUpdateLog carrying DateCreated and Sn, converted implicitly in either
 * direction by copying both fields into a new object.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class MonStationsStatesUpdateLogAutoDTO
{
    public DateTime DateCreated { get; set; }

    public string Sn { get; set; } = null!;

    public static implicit operator MonStationsStatesUpdateLogAutoDTO(MonStationsStatesUpdateLog entity)
    {
        // Null in gives null out; Sn is copied by reference, which is harmless because strings are
        // immutable.
        if(entity == null) return null;

        return new MonStationsStatesUpdateLogAutoDTO()
        {
            DateCreated = entity.DateCreated,
            Sn = entity.Sn
        };
    }

    public static implicit operator MonStationsStatesUpdateLog(MonStationsStatesUpdateLogAutoDTO entity)
    {
        if(entity == null) return null;

        return new MonStationsStatesUpdateLog()
        {
            DateCreated = entity.DateCreated,
            Sn = entity.Sn
        };
    }
}
