/*
 * Copies the eight scalar columns of SkMastersRfid to and from a DTO through implicit operators
 * that pass null through as null. Owner and the three collections are not carried, so a DTO
 * converted back yields an entity with Owner null and empty collections, whatever the stored row
 * had.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class SkMastersRfidAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Rfid { get; set; } = null!;

    public string? LastName { get; set; }

    public string? FirstName { get; set; }

    public string? SecondName { get; set; }

    /// <summary>
    /// The conversions copy IsDeleted as it is and do not skip rows where it is true.
    /// </summary>
    public bool IsDeleted { get; set; }

    public Guid OwnerId { get; set; }

    public static implicit operator SkMastersRfidAutoDTO?(SkMastersRfid? entity)
    {
        if (entity is null) return null;
        return new SkMastersRfidAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Rfid = entity.Rfid,
            LastName = entity.LastName,
            FirstName = entity.FirstName,
            SecondName = entity.SecondName,
            IsDeleted = entity.IsDeleted,
            OwnerId = entity.OwnerId
        };
    }

    public static implicit operator SkMastersRfid?(SkMastersRfidAutoDTO? entity)
    {
        if (entity is null) return null;
        return new SkMastersRfid
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            Rfid = entity.Rfid,
            LastName = entity.LastName,
            FirstName = entity.FirstName,
            SecondName = entity.SecondName,
            IsDeleted = entity.IsDeleted,
            OwnerId = entity.OwnerId
        };
    }
}
