/*
 * Row for one Version string with its creation date and an IsCurrent flag.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class UpdVersion
{
    public int Id { get; set; }

    public string Version { get; set; } = null!;

    public DateTime DateCreated { get; set; }

    public bool IsCurrent { get; set; }
}
