/*
 * Holds a colour id and a coordinates string for a library, with a creation time.
 */
using System;

namespace Service.Models.AppDbContext;

public class BkEnvironment
{
    public int Id { get; set; }

    public int ColorId { get; set; }

    public Guid LibraryId { get; set; }

    public string Coordinates { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public virtual LibLibrary Library { get; set; } = null!;
}
