using Microsoft.EntityFrameworkCore;

namespace Service.Utils.StampGenerator;

/// <summary>
/// Stamps of changed rows: each call takes the next value of the database's stamp sequence, so a
/// later change always has a higher stamp.
/// </summary>
public static class StampGenerator
{
    public static long NextStamp(Service.Models.AppDbContext.AppDbContext context)
    {
        return context.Database.SqlQueryRaw<long>("SELECT nextval('public.stamp_seq') AS \"Value\"").AsEnumerable().First();
    }
}
