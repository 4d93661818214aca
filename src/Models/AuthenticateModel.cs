/*
 * Carries login credentials for model validation, with Login and Pass required; IsRememberMe is
 * true when not given.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models;

public class AuthenticateModel
{
    [Required] public string Login { get; set; }

    [Required] public string Pass { get; set; }

    public bool IsRememberMe { get; set; } = true;
}
