/*
 * Stores one config string for a station, with its creation time and no navigation.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class MonStationsConfig
{
    public Guid StationId { get; set; }

    public string Config { get; set; } = null!;

    public DateTime DateCreated { get; set; }
}
