/*
 * Carries a role type's Id, Name and HasSubRole flag. Implicit conversions to and from
 * AuthRoleType let either type be assigned where the other is expected.
 */
namespace Service.Models.AppDbContext;

public class AuthRoleTypeAutoDTO
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public bool HasSubRole { get; set; }

    public static implicit operator AuthRoleTypeAutoDTO(AuthRoleType entity)
    {
        // A null entity converts to null instead of throwing, and the same holds for the reverse
        // operator below.
        if (entity == null) return null; else return new AuthRoleTypeAutoDTO{Id = entity.Id, Name = entity.Name, HasSubRole = entity.HasSubRole};
    }
    public static implicit operator AuthRoleType(AuthRoleTypeAutoDTO entity)
    {
        if (entity == null) return null; else return new AuthRoleType{Id = entity.Id, Name = entity.Name, HasSubRole = entity.HasSubRole};
    }
}
