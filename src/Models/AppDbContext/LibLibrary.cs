/*
 * Holds one library record: scalar columns such as Name, Phone, Address and OwnerId, plus
 * collections of related records and a reference to its Owner. LibLibraryAutoDTO copies the scalar
 * half in both directions. The collections and Owner are not copied, so an instance built from a
 * DTO starts with empty collections and no Owner.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext;

public class LibLibrary
{
    public Guid Id { get; set; }

    /// <summary>
    /// Name is declared non-nullable but starts as null!, so a new instance has no name until one
    /// is assigned.
    /// </summary>
    public string Name { get; set; } = null!;

    public string? Fullname { get; set; }

    public string? Manager { get; set; }

    public string? Phone { get; set; }

    public string? Address { get; set; }

    public DateTime DateCreated { get; set; }

    public int TagServiceCount { get; set; }

    public string? TagServiceCountHash { get; set; }

    /// <summary>
    /// OwnerId and Owner describe the same link, but the DTO conversions carry only OwnerId.
    /// </summary>
    public Guid OwnerId { get; set; }

    public int Ts { get; set; }

    public int? FirmId { get; set; }

    public string? Comment { get; set; }

    /// <summary>
    /// Every collection starts as an empty List, so Add works on a fresh instance without a null
    /// check.
    /// </summary>
    public virtual ICollection<AcsEntrance> AcsEntrances { get; set; } = new List<AcsEntrance>();

    public virtual ICollection<BkBackground> BkBackgrounds { get; set; } = new List<BkBackground>();

    public virtual ICollection<BkBookCaseSection> BkBookCaseSections { get; set; } = new List<BkBookCaseSection>();

    public virtual ICollection<BkBookCase> BkBookCases { get; set; } = new List<BkBookCase>();

    public virtual ICollection<BkBooksCache> BkBooksCaches { get; set; } = new List<BkBooksCache>();

    public virtual ICollection<BkEnvironment> BkEnvironments { get; set; } = new List<BkEnvironment>();

    public virtual ICollection<FdDevice> FdDevices { get; set; } = new List<FdDevice>();

    public virtual ICollection<GptVoiceInteraction> GptVoiceInteractions { get; set; } = new List<GptVoiceInteraction>();

    public virtual ICollection<GptVoiceResponseTemplate> GptVoiceResponseTemplates { get; set; } = new List<GptVoiceResponseTemplate>();

    public virtual ICollection<KpiService> KpiServices { get; set; } = new List<KpiService>();

    public virtual ICollection<LibBook> LibBooks { get; set; } = new List<LibBook>();

    public virtual ICollection<MonDevice> MonDevices { get; set; } = new List<MonDevice>();

    public virtual ICollection<MonGate> MonGates { get; set; } = new List<MonGate>();

    public virtual ICollection<MonService> MonServices { get; set; } = new List<MonService>();

    public virtual ICollection<MonStation> MonStations { get; set; } = new List<MonStation>();

    public virtual Owner Owner { get; set; } = null!;
}
