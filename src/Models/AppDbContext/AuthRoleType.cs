namespace Service.Models.AppDbContext;

/// <summary>
/// One row per Role value; its Id is the role's number.
/// </summary>
public class AuthRoleType
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public bool HasSubRole { get; set; }
}
