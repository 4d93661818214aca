/*
 * Records one reader's rating of one LibBook, with an optional rate, an optional completion value
 * and a creation time.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class LibBookUserRating
{
    public int Id { get; set; }

    public int BookId { get; set; }

    public int ReaderId { get; set; }

    /// <summary>
    /// Rate and VolumeComplete are nullable, so a rating can exist with either one unset.
    /// </summary>
    public int? Rate { get; set; }

    public int? VolumeComplete { get; set; }

    public DateTime DateCreated { get; set; }

    public virtual LibBook Book { get; set; }

    public virtual RdrReader Reader { get; set; }
}
