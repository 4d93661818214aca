/// <summary>
/// The address of the caller of the current request.
/// </summary>
public class IpAddressService(IHttpContextAccessor httpContextAccessor) : IIpAddressService
{
    public string GetCurrentIpAddress()
    {
        return httpContextAccessor.HttpContext?.Connection.RemoteIpAddress?.ToString();
    }
}
