using System;

namespace Service.Models.AppDbContext;

/// <summary>
/// A key that signs in as its login without a password.
/// </summary>
public class AuthApiKey
{
    public int Id { get; set; }

    public Guid Key { get; set; }

    public int LoginId { get; set; }
}
