/*
 * Holds a user's identity, plain role set and sub-role map, loaded from the application database
 * for a login ID given directly or read from a JWT's custom LoginId claim. Both constructors run
 * the same order: load the AuthLogin row, load roles by LoginId, build the JwtTokenUser from the
 * row's login, then copy the row's owner and login IDs. Roles and SubRoles are replaced and read
 * under lock(this), so another context can reload this one's roles under the same lock. A sub-ID
 * of -1 acts as a grant for every sub-ID of that role type. It also shifts times into the client's
 * time zone.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using Service.Core.Permission;
using Service.Models;
using Service.Models.AppDbContext;
using Service.Utils;

namespace Service.Core.Storage;

public class UserContext
{
    public int LoginID; //Личный ID пользователя базы
    public Guid OwnerID; //Личный ID в междуведомственой БД
    public Service.Models.AppDbContext.AuthLogin User;
    public JwtTokenUser UserJwt;
    HashSet<int> Roles; // roleType
    Dictionary<int, HashSet<int>> SubRoles; //roleType>roleSubIds
    public UserService UserService;
    AppDbContext AppDbContext;

    public bool IsLoggingEnabled => UserService.AppSettings.IsUserActionsLoggingEnabled;
    private void FillUserData()
    {
        OwnerID = User.OwnerId;
        LoginID = User.Id;
    }

    /// <summary>
    /// The server's local offset from UTC in minutes, taken once when the type is initialized.
    /// </summary>
    static public double ServiceTimezoneOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
    public int TimeZoneOffset;

    /// <summary>
    /// LoginId has to be set here before ReloadRoles, which filters role rows by it. User is null
    /// when no AuthLogins row has that ID.
    /// </summary>
    private void InitializeUser(int loginId, UserService userService)
    {
        UserService = userService;
        AppDbContext = userService.GetAppDbContext();
        LoginId = loginId;
        User = AppDbContext.AuthLogins.FirstOrDefault(x => x.Id == loginId);
    }

    private void InitializeJwtTokenUser()
    {
        UserJwt = new JwtTokenUser() { Id = LoginId, Login = User.Login };
    }
    public int LoginId = 600;
    public UserContext(int loginId, UserService userService)
    {
        InitializeUser(loginId, userService);
        ReloadRoles();
        InitializeJwtTokenUser();
        UserContextPartial(loginId, userService);
    }

    public UserContext(JwtSecurityToken jwtToken, UserService userService)
    {
        // First throws when the token has no LoginId claim, and int.Parse throws when the claim's
        // value is not an integer.
        int loginId = int.Parse(jwtToken.Claims.First(x => x.Type == JwtClaimTypeCustom.LoginId).Value);

        InitializeUser(loginId, userService);
        ReloadRoles();
        InitializeJwtTokenUser();
        UserContextPartial(jwtToken, userService);
    }

    void UserContextPartial(int loginId, UserService userService)
    {
        FillUserData();
    }
    void UserContextPartial(JwtSecurityToken jwtToken, UserService userService)
    {
        FillUserData();
    }

    public HashSet<int> GetRoles() { lock (this) { return Roles; } }
    public Dictionary<int, HashSet<int>> GetSubRoles() { lock (this) { return SubRoles; } }

    /// <summary>
    /// Plain roles come from rows whose role type has no sub role. Sub-role rows are grouped by
    /// type, so rows (5, 3) and (5, 7) give {5: {3, 7}}. An SA role skips that query and grants
    /// everything instead.
    /// </summary>
    void ReloadRoles()
    {
        lock (this)
        {

            Roles = AppDbContext.AuthLoginRoles.Where(x => x.LoginId == LoginId && x.RoleType.HasSubRole == false).Select(x => x.RoleTypeId).ToHashSet();
            if (HasSuperAdminInRoles())
            {
                GrantAllRoles();
            }
            else
            {
                SubRoles = AppDbContext.AuthLoginRoles.Where(x => x.LoginId == LoginId && x.RoleType.HasSubRole == true).AsEnumerable()
                .GroupBy(x => x.RoleTypeId)
                .ToDictionary(x => x.Key, x => x.Select(a => a.RoleSubId).ToHashSet());
            }
        }
    }

    /// <summary>
    /// For another login, the reload runs on the context returned by UserService.GetUserContext.
    /// Nothing happens when that returns null.
    /// </summary>
    public void ReloadRoles(int loginId)
    {
        if (loginId == LoginId)
        {
            ReloadRoles();
        }
        else
        {
            UserContext userContext = UserService.GetUserContext(loginId);
            if (userContext == null) return;
            lock (userContext)
            {
                userContext.ReloadRoles();
            }
        }
    }

    /// <summary>
    /// HasRole(t, 4) for a sub-role type t is true when the set for t holds 4 or -1. The default -1
    /// passes only with the wildcard grant.
    /// </summary>
    public bool HasRole(int roleTypeID, int roleSubID = -1)
    {
        if (!UserService.RolesWithSub.Contains((Role)roleTypeID))
        {
            return Roles.Contains(roleTypeID);
        }
        else
            return SubRoles.ContainsKey(roleTypeID) && (SubRoles[roleTypeID].Contains(roleSubID) || SubRoles[roleTypeID].Contains(-1));
    }
    bool HasSuperAdminInRoles()
    {
        return Roles.Contains((int)Role.SA);
    }
    /// <summary>
    /// Each Role value is granted: sub-role types get the wildcard {-1}, and the others are added
    /// to the existing Roles set.
    /// </summary>
    void GrantAllRoles()
    {
        SubRoles = [];
        foreach (int itemRoleType in Enum.GetValues(typeof(Role)))
        {
            if (UserService.RolesWithSub.Contains((Role)itemRoleType))
                SubRoles.Add(itemRoleType, [-1]);
            else
                Roles.Add(itemRoleType);
        }
    }
    /// <summary>
    /// Adds the difference between the client's and the service's offsets in minutes. For example,
    /// a client at 180 and a service at 60 give +120 minutes.
    /// </summary>
    public DateTime GetClientDateTime(DateTime dateTime)
    {
        var offsetMinutes = TimeZoneOffset - UserService.ServiceTimezoneOffset;
        return dateTime.AddMinutes(offsetMinutes);
    }
    public DateTime GetClientDateTime()
    {
        return GetClientDateTime(DateTime.Now);
    }
}
