/*
 * Mirrors the twelve scalar fields of LibBook in a flat DTO and converts each way through implicit
 * operators that copy value by value and return null for a null source. Library, BkBook,
 * LibBooksCover and the three lists are left out, so an entity rebuilt from a DTO has those
 * references null and its lists empty.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class LibBookAutoDTO
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string BookCode { get; set; }

    public string BookName { get; set; }

    public string AuthorsName { get; set; }

    /// <summary>
    /// Nullable, so an item that has never been updated keeps DateUpdated null through both
    /// conversions.
    /// </summary>
    public DateTime? DateUpdated { get; set; }

    public int IsBook { get; set; }

    public string BookPlace { get; set; }

    public Guid LibraryId { get; set; }

    public string Description { get; set; }

    public bool IsSpecial { get; set; }

    /// <summary>
    /// A null StateId stays null rather than becoming 0.
    /// </summary>
    public int? StateId { get; set; }

	/// <summary>
	/// Implicit, so assigning a LibBook to a DTO variable calls this with no cast.
	/// </summary>
	public static implicit operator LibBookAutoDTO(LibBook entity)
    {
        if (entity == null)
            return null;
        return new LibBookAutoDTO
        {
            Id = entity.Id,
			DateCreated = entity.DateCreated,
			BookCode = entity.BookCode,
			BookName = entity.BookName,
			AuthorsName = entity.AuthorsName,
			DateUpdated = entity.DateUpdated,
			IsBook = entity.IsBook,
			BookPlace = entity.BookPlace,
			LibraryId = entity.LibraryId,
			Description = entity.Description,
			IsSpecial = entity.IsSpecial,
			StateId = entity.StateId,
        };
    }
	
	/// <summary>
	/// Each call builds a new LibBook, so the cover and related book of the original entity are not
	/// restored by a round trip.
	/// </summary>
	public static implicit operator LibBook(LibBookAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new LibBook
        {
            Id = entity.Id,
			DateCreated = entity.DateCreated,
			BookCode = entity.BookCode,
			BookName = entity.BookName,
			AuthorsName = entity.AuthorsName,
			DateUpdated = entity.DateUpdated,
			IsBook = entity.IsBook,
			BookPlace = entity.BookPlace,
			LibraryId = entity.LibraryId,
			Description = entity.Description,
			IsSpecial = entity.IsSpecial,
			StateId = entity.StateId,
        };
    }
}
