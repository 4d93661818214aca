/*
 * Copy of PropProxyServer minus Login, with implicit conversions both ways that copy the seven
 * fields into a new object and map null to null.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class PropProxyServerAutoDTO
{
    public int LoginId { get; set; }

    /// <summary>
    /// Nullable bool: null, true and false all pass through conversion unchanged, so null is not
    /// turned into false.
    /// </summary>
    public bool? IsUseProxy { get; set; }

    /// <summary>
    /// Starts null through the null! initialiser until set; the conversions copy whatever is there.
    /// </summary>
    public string ProxyAddress { get; set; } = null!;

    public int? ProxyPort { get; set; }

    public bool? IsAuthRequired { get; set; }

    public string ProxyLogin { get; set; } = null!;

    public string ProxyPassword { get; set; } = null!;

    public static implicit operator PropProxyServerAutoDTO(PropProxyServer entity)
    {
        if(entity == null) return null;

        return new PropProxyServerAutoDTO()
        {
            LoginId = entity.LoginId,
            IsUseProxy = entity.IsUseProxy,
            ProxyAddress = entity.ProxyAddress,
            ProxyPort = entity.ProxyPort,
            IsAuthRequired = entity.IsAuthRequired,
            ProxyLogin = entity.ProxyLogin,
            ProxyPassword = entity.ProxyPassword
        };
    }

    public static implicit operator PropProxyServer(PropProxyServerAutoDTO entity)
    {
        if(entity == null) return null;

        // The built entity has a null Login; LoginId keeps the link.
        return new PropProxyServer()
        {
            LoginId = entity.LoginId,
            IsUseProxy = entity.IsUseProxy,
            ProxyAddress = entity.ProxyAddress,
            ProxyPort = entity.ProxyPort,
            IsAuthRequired = entity.IsAuthRequired,
            ProxyLogin = entity.ProxyLogin,
            ProxyPassword = entity.ProxyPassword
        };
    }
}
