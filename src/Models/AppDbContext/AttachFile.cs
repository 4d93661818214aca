using System;

namespace Service.Models.AppDbContext;

/// <summary>
/// A file kept under AppSettings.AttachFilesPath.
/// </summary>
public class AttachFile
{
    public int Id { get; set; }

    public string Name { get; set; }

    public DateTime DateCreated { get; set; }
}
