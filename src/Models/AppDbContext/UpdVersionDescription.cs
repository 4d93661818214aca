using System;

namespace Service.Models.AppDbContext;

/// <summary>
/// Описание изменений к версии
/// </summary>
public partial class UpdVersionDescription
{
    /// <summary>
    /// Record identity number
    /// </summary>
    public int VersionId { get; set; }

    /// <summary>
    /// Описание изменений
    /// </summary>
    public string Description { get; set; } = null!;

    /// <summary>
    /// Required link to the version that VersionId names.
    /// </summary>
    public virtual UpdVersion Version { get; set; } = null!;
}
