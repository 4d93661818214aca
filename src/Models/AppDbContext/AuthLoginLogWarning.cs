using System;

namespace Service.Models.AppDbContext;

/// <summary>
/// Written when a login passed the limit of failed attempts; it blocks the login until the timeout
/// has passed.
/// </summary>
public class AuthLoginLogWarning
{
    public long Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Login { get; set; }

    public string SummaryHash { get; set; }
}
