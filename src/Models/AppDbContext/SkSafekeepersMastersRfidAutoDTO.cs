/*
 * Copies the link's two keys and DateCreated into a DTO and back through implicit operators that
 * map null to null. Neither MasterRfid nor SafeKeeper is copied, so a rebuilt link holds only
 * MasterRfidId and SafeKeeperId, with both navigations null.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkSafekeepersMastersRfidAutoDTO
{
    public int MasterRfidId { get; set; }

    public Guid SafeKeeperId { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Each call builds a new object, so converting the same entity twice gives two distinct DTOs
    /// that are not equal by reference.
    /// </summary>
    public static implicit operator SkSafekeepersMastersRfidAutoDTO?(SkSafekeepersMastersRfid? entity)
    {
        if (entity is null) return null;
        return new SkSafekeepersMastersRfidAutoDTO
        {
            MasterRfidId = entity.MasterRfidId,
            SafeKeeperId = entity.SafeKeeperId,
            DateCreated = entity.DateCreated
        };
    }

    public static implicit operator SkSafekeepersMastersRfid?(SkSafekeepersMastersRfidAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkSafekeepersMastersRfid
        {
            MasterRfidId = entity.MasterRfidId,
            SafeKeeperId = entity.SafeKeeperId,
            DateCreated = entity.DateCreated
        };
    }
}
