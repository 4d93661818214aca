/*
 * Stores a library's background image as raw bytes together with an opacity value, linked to the
 * library by LibraryId.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkBackground
{
    public int Id { get; set; }

    public byte[] Background { get; set; } = null!;

    public double Opacity { get; set; }

    public Guid LibraryId { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual LibLibrary Library { get; set; } = null!;
}
