/*
 * Converts LibBookUserRating to and from a flat DTO of its six scalar fields through implicit
 * operators that copy each value and map null to null. Book and Reader are left out, so a rebuilt
 * entity is linked only by BookId and ReaderId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class LibBookUserRatingAutoDTO
{
    public int Id { get; set; }

    public int BookId { get; set; }

    public int ReaderId { get; set; }

    /// <summary>
    /// A DTO with Rate null converts to an entity with Rate null, not 0, and the same holds for
    /// VolumeComplete.
    /// </summary>
    public int? Rate { get; set; }

    public int? VolumeComplete { get; set; }

    public DateTime DateCreated { get; set; }

	public static implicit operator LibBookUserRatingAutoDTO(LibBookUserRating entity)
    {
        if (entity == null)
            return null;
        return new LibBookUserRatingAutoDTO
        {
            Id = entity.Id,
			BookId = entity.BookId,
			ReaderId = entity.ReaderId,
			Rate = entity.Rate,
			VolumeComplete = entity.VolumeComplete,
			DateCreated = entity.DateCreated,
        };
    }
	
	/// <summary>
	/// Builds a new entity each call, with null Book and Reader references.
	/// </summary>
	public static implicit operator LibBookUserRating(LibBookUserRatingAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new LibBookUserRating
        {
            Id = entity.Id,
			BookId = entity.BookId,
			ReaderId = entity.ReaderId,
			Rate = entity.Rate,
			VolumeComplete = entity.VolumeComplete,
			DateCreated = entity.DateCreated,
        };
    }
}
