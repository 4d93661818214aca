/*
 * Snapshot of one import, replaced whole on each update; Percent rounds Progress/Total, so 250 of
 * 1000 gives 25, and gives 0 when Total is 0.
 */
using System;

namespace Service.Controllers.Web.Librarian.Models;

public class ImportProgressDTO
{
    public int Progress { get; set; }

    public int Total { get; set; }

    public int Added { get; set; }
    public int Updated { get; set; }
    public int Percent => Total > 0 ? (int)Math.Round(Progress / (double)Total * 100) : 0;
    public bool Completed { get; set; }
    public bool IsCancelled { get; set; }
    public bool IsFailed { get; set; }
}
