namespace Service.Controllers.Web.Base.Models;

/// <summary>
/// Codes that the account calls return instead of a login id, so they are below 1.
/// </summary>
public enum EnumLoginStatus
{
    LoginAlreadyInUse = -1,
    LoginDoesntExist = -2
}
