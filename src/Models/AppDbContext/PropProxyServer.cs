/*
 * Per-login proxy settings: nullable use and auth flags, an address, an optional port, a login and
 * password, and the Login navigation.
 */
namespace Service.Models.AppDbContext;

public partial class PropProxyServer
{
    public int LoginId { get; set; }

    public bool? IsUseProxy { get; set; }

    public string ProxyAddress { get; set; } = null!;

    public int? ProxyPort { get; set; }

    public bool? IsAuthRequired { get; set; }

    public string ProxyLogin { get; set; } = null!;

    public string ProxyPassword { get; set; } = null!;

    public virtual AuthLogin Login { get; set; } = null!;
}
