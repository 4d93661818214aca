namespace Service.Models.AppDbContext;

/// <summary>
/// A role held by a login. RoleSubId narrows a role that has sub-roles; -1 means all of them.
/// </summary>
public class AuthLoginRole
{
    public int Id { get; set; }

    public int LoginId { get; set; }

    public int RoleTypeId { get; set; }

    public int RoleSubId { get; set; }

    public virtual AuthRoleType RoleType { get; set; } = null!;
}
