/*
 * Log row pairing a creation time with an Sn string.
 */
using System;

namespace Service.Models.AppDbContext;

public partial class MonStationsStatesUpdateLog
{
    public DateTime DateCreated { get; set; }

    public string Sn { get; set; } = null!;
}
