using System.DirectoryServices;
using Service.Core.Models;

namespace Service.Services;

/// <summary>
/// Windows (Active Directory) sign-in: binds to the domain with the user's own credentials and
/// reads the user's account. Works only where System.DirectoryServices runs (Windows).
/// </summary>
public static class AuthWindowsHelper
{
    /// <summary>
    /// The account of "DOMAIN\user", or null when the bind fails or the account is not found.
    /// </summary>
    public static AuthWindowsUser GetUser(string username, string password, string domainName)
    {
        try
        {
            var accountName = username.Split('\\').Last();
            using var entry = new DirectoryEntry($"LDAP://{domainName}", username, password);
            using var searcher = new DirectorySearcher(entry) { Filter = $"(&(objectClass=user)(sAMAccountName={accountName}))" };
            var result = searcher.FindOne();
            if (result == null) return null;

            string Read(string name) => result.Properties[name].Count > 0 ? result.Properties[name][0]?.ToString() : null;
            var control = result.Properties["userAccountControl"].Count > 0 ? (int?)result.Properties["userAccountControl"][0] : null;
            var lastLogon = result.Properties["lastLogon"].Count > 0 ? (long?)result.Properties["lastLogon"][0] : null;
            var guid = result.Properties["objectGUID"].Count > 0 ? new Guid((byte[])result.Properties["objectGUID"][0]) : (Guid?)null;

            return new AuthWindowsUser(
                control.HasValue ? (control.Value & 2) == 0 : null,
                lastLogon > 0 ? DateTime.FromFileTime(lastLogon.Value) : null,
                Read("displayName"), Read("givenName"), Read("middleName"), Read("sn"),
                Read("sAMAccountName"), Read("userPrincipalName"), Read("mail"), guid);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
