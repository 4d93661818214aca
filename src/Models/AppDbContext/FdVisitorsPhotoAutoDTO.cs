/*
 * Converts between FdVisitorsPhoto and a flat DTO holding the same five values, in both
 * directions, through implicit operators. Either type can be assigned where the other is expected,
 * and a null source gives null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Service.Models.AppDbContext;

public partial class FdVisitorsPhotoAutoDTO
{
    public int Id { get; set; }

    public int CameraId { get; set; }

    public int? ReaderId { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Both conversions copy the array reference, not its bytes, so the DTO and the entity share
    /// one buffer and a change to any element shows in both.
    /// </summary>
    public byte[] Photo { get; set; }

	public static implicit operator FdVisitorsPhotoAutoDTO(FdVisitorsPhoto entity)
    {
        if (entity == null)
            return null;
        return new FdVisitorsPhotoAutoDTO
        {
            Id = entity.Id,
			CameraId = entity.CameraId,
			ReaderId = entity.ReaderId,
			DateCreated = entity.DateCreated,
			Photo = entity.Photo,
        };
    }
	
	public static implicit operator FdVisitorsPhoto(FdVisitorsPhotoAutoDTO entity)
    {
        if (entity == null)
            return null;
        return new FdVisitorsPhoto
        {
            Id = entity.Id,
			CameraId = entity.CameraId,
			ReaderId = entity.ReaderId,
			DateCreated = entity.DateCreated,
			Photo = entity.Photo,
        };
    }
}
