/*
 * Flat copy of a history entry whose implicit conversions copy the six scalar fields in both
 * directions and leave out navigation objects.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkHistoryAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int BookId { get; set; }

    public int InvStateId { get; set; }

    public int? ExecutorId { get; set; }

    public Guid BookCellId { get; set; }

    public static implicit operator BkHistoryAutoDTO(BkHistory entity)
    {
        // A null entity converts to null instead of throwing, so a missing row stays null after
        // assignment.
        if (entity is null) return null!;
        return new BkHistoryAutoDTO()
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            BookId = entity.BookId,
            InvStateId = entity.InvStateId,
            ExecutorId = entity.ExecutorId,
            BookCellId = entity.BookCellId,
        };
    }

    public static implicit operator BkHistory(BkHistoryAutoDTO entity)
    {
        if (entity is null) return null!;
        // Going back from the DTO yields an entity whose Book, BookCell, Executor and InvState are
        // null, so an entity round-tripped through the DTO loses its loaded relations.
        return new BkHistory()
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            BookId = entity.BookId,
            InvStateId = entity.InvStateId,
            ExecutorId = entity.ExecutorId,
            BookCellId = entity.BookCellId,
        };
    }
}
