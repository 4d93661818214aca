/*
 * Flat copy of a LibLibrary's thirteen scalar properties, with implicit conversions each way so
 * the two types can be assigned to one another directly. Both conversions return null for a null
 * input. Otherwise they build a new object rather than reusing the source.
 */
using System;

namespace Service.Models.AppDbContext;

public class LibLibraryAutoDTO
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    public string? Fullname { get; set; }

    public string? Manager { get; set; }

    public string? Phone { get; set; }

    public string? Address { get; set; }

    public DateTime DateCreated { get; set; }

    public int TagServiceCount { get; set; }

    public string? TagServiceCountHash { get; set; }

    public Guid OwnerId { get; set; }

    public int Ts { get; set; }

    public int? FirmId { get; set; }

    public string? Comment { get; set; }

    /// <summary>
    /// The navigation collections and Owner are left out, so the DTO carries only OwnerId, not the
    /// owner object itself.
    /// </summary>
    public static implicit operator LibLibraryAutoDTO(LibLibrary entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LibLibraryAutoDTO() { Id = entity.Id, Name = entity.Name, Fullname = entity.Fullname, Manager = entity.Manager, Phone = entity.Phone, Address = entity.Address, DateCreated = entity.DateCreated, TagServiceCount = entity.TagServiceCount, TagServiceCountHash = entity.TagServiceCountHash, OwnerId = entity.OwnerId, Ts = entity.Ts, FirmId = entity.FirmId, Comment = entity.Comment };
    }
    public static implicit operator LibLibrary(LibLibraryAutoDTO entity) {
	        	        	        	        	        	        	        	        	        	        	        	        	    // The new LibLibrary gets fresh empty collections
	        	        	        	        	        	        	        	        	        	        	        	        	    // and a null Owner. For example, a library with
	        	        	        	        	        	        	        	        	        	        	        	        	    // three LibBooks that goes through the DTO and back
	        	        	        	        	        	        	        	        	        	        	        	        	    // comes out with zero LibBooks but the same Id and
	        	        	        	        	        	        	        	        	        	        	        	        	    // OwnerId.
	        	        	        	        	        	        	        	        	        	        	        	        	    if (entity == null) return null; else return new LibLibrary() { Id = entity.Id, Name = entity.Name, Fullname = entity.Fullname, Manager = entity.Manager, Phone = entity.Phone, Address = entity.Address, DateCreated = entity.DateCreated, TagServiceCount = entity.TagServiceCount, TagServiceCountHash = entity.TagServiceCountHash, OwnerId = entity.OwnerId, Ts = entity.Ts, FirmId = entity.FirmId, Comment = entity.Comment };
    }
}
