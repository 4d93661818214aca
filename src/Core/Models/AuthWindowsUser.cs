/*
 * Describes a Windows directory account with a selection flag. The constructor turns null strings
 * into empty ones, so a null input and "" compare equal later. Equality covers only the name,
 * email and Guid fields and ignores IsSelected, Enabled and LastLogon.
 */
using System;

namespace Service.Core.Models;

public class AuthWindowsUser : IEquatable<AuthWindowsUser>
{
    public bool IsSelected { get; set; }
    public bool? Enabled { get; set; }
    public DateTime? LastLogon { get; set; }
    public string DisplayName { get; set; }
    public string GivenName { get; set; }
    public string MiddleName { get; set; }
    public string Surname { get; set; }
    public string SamAccountName { get; set; }
    public string UserPrincipalName { get; set; }
    public string Email { get; set; }
    public Guid? UserGuid { get; set; }

    public AuthWindowsUser(bool? enabled, DateTime? lastLogon, string displayName, string givenName, string middleName, string surname, string samAccountName, string userPrincipalName, string email, Guid? userGuid)
    {
        // Every new instance starts unselected, whatever the source data says.
        IsSelected = false;
        Enabled = enabled;
        LastLogon = lastLogon;
        DisplayName = EmptyIfNull(displayName);
        GivenName = EmptyIfNull(givenName);
        MiddleName = EmptyIfNull(middleName);
        Surname = EmptyIfNull(surname);
        SamAccountName = EmptyIfNull(samAccountName);
        UserPrincipalName = EmptyIfNull(userPrincipalName);
        Email = EmptyIfNull(email);
        UserGuid = userGuid;
    }

    string EmptyIfNull(string s)
    {
        if (s is null) return "";
        return s;
    }

    /// <summary>
    /// The other argument must be non-null, because its members are read without a check. Two
    /// records that differ only in Enabled or LastLogon count as equal: for example, the same
    /// SamAccountName and Guid with a different last logon still return true.
    /// </summary>
    public bool Equals(AuthWindowsUser other)
    {
        if (DisplayName == other.DisplayName && GivenName == other.GivenName && MiddleName == other.MiddleName && Surname == other.Surname && SamAccountName == other.SamAccountName && UserPrincipalName == other.UserPrincipalName && Email == other.Email && UserGuid == other.UserGuid)
            return true;

        return false;
    }
}
