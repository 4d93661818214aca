using System;

namespace Service.Models.AppDbContext;

/// <summary>
/// One sign-in attempt, written as AppSettings.LoginLogLevel says. LoginId is null for a failed
/// attempt; SummaryHash identifies the login with the client's address, agent and fingerprint.
/// </summary>
public class AuthLoginLog
{
    public long Id { get; set; }

    public DateTime DateCreated { get; set; }

    public string Login { get; set; }

    public int? LoginId { get; set; }

    public string Password { get; set; }

    public bool IsSuccess { get; set; }

    public string Ip { get; set; }

    public string Fingerprint { get; set; }

    public string UserAgent { get; set; }

    public string LoginFromUrl { get; set; }

    public string SummaryHash { get; set; }
}
