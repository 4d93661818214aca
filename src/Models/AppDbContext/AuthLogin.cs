using System;

namespace Service.Models.AppDbContext;

/// <summary>
/// A sign-in account of an owner. The password is stored as the MD5 of salt + password, with the
/// salt beside it; a deleted account keeps its row with IsDeleted set.
/// </summary>
public class AuthLogin
{
    public int Id { get; set; }

    public Guid OwnerId { get; set; }

    public string Login { get; set; } = null!;

    public string PassMd5 { get; set; } = null!;

    public string PassSalt { get; set; } = null!;

    public string FirstName { get; set; }

    public string SecondName { get; set; }

    public string LastName { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime Expired { get; set; }

    public bool IsDeleted { get; set; }

    /// <summary>
    /// Taken from StampGenerator on every change of the row.
    /// </summary>
    public long Stamp { get; set; }
}
