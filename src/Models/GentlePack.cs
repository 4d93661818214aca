/*
 * Builds a snapshot of a user's roles and sub-roles from a UserContext. If the context is null, it
 * falls back to the single anonymous role with no sub-roles.
 */
using Service.Core.Storage;
using Service.CoreCustomization.Permission;

namespace Service.Models;

public class GentlePack
{
    public HashSet<int> Roles { get; set; }
    public Dictionary<int, HashSet<int>> SubRoles { get; set; }
    public string WebSettings { get; set; }

    protected void PackAnonymousUser()
    {
        // Anonymous users get the single anonymous role and no sub-roles.
        Roles = new HashSet<int>
        {
            (int)RoleVirtual.Anonymous
        };
        SubRoles = new Dictionary<int, HashSet<int>>();
    }

    private void PackContextUser(UserContext userContext)
    {
        // Holding the context's lock reads roles and sub-roles together. Each sub-role collection
        // is copied into a new HashSet, while Roles keeps whatever GetRoles returns.
        lock (userContext)
        {
            Roles = userContext.GetRoles();
            SubRoles = userContext.GetSubRoles().ToDictionary(x => x.Key, x => x.Value.ToHashSet());
        }
    }

    public GentlePack(UserContext userContext)
    {
        if (userContext == null) PackAnonymousUser();
        else PackContextUser(userContext);
    }
}
