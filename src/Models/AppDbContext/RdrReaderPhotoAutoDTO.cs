/*
 * Copies RdrReaderPhoto's scalar columns to and from a DTO through implicit conversions that turn
 * null into null. The Reader navigation is left out, so an entity converted back from a DTO has
 * Reader null.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class RdrReaderPhotoAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int ReaderId { get; set; }

    public byte[]? Photo { get; set; }

    public bool? IsDeleted { get; set; }

    public byte[]? Photo2 { get; set; }

    public static implicit operator RdrReaderPhotoAutoDTO?(RdrReaderPhoto? entity)
    {
        if (entity is null) return null;
        // Photo and Photo2 are assigned by reference, so the DTO and the entity share the same
        // byte arrays, and a change to one array's contents shows in the other.
        return new RdrReaderPhotoAutoDTO
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            ReaderId = entity.ReaderId,
            Photo = entity.Photo,
            IsDeleted = entity.IsDeleted,
            Photo2 = entity.Photo2
        };
    }

    public static implicit operator RdrReaderPhoto?(RdrReaderPhotoAutoDTO? entity)
    {
        if (entity is null) return null;
        return new RdrReaderPhoto
        {
            Id = entity.Id,
            DateCreated = entity.DateCreated,
            ReaderId = entity.ReaderId,
            Photo = entity.Photo,
            IsDeleted = entity.IsDeleted,
            Photo2 = entity.Photo2
        };
    }
}
