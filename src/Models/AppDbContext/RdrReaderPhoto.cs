/*
 * Photo row tied to one reader through ReaderId, with two optional byte-array images and a
 * nullable IsDeleted flag.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class RdrReaderPhoto
{
    public int Id { get; set; }

    public DateTime DateCreated { get; set; }

    public int ReaderId { get; set; }

    public byte[]? Photo { get; set; }

    public bool? IsDeleted { get; set; }

    public byte[]? Photo2 { get; set; }

    public virtual RdrReader Reader { get; set; } = null!;
}
