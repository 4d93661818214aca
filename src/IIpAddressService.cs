/// <summary>
/// Returns the current IP address as a string, which DeviceDataAdd records.
/// </summary>
public interface IIpAddressService
{
    string GetCurrentIpAddress();
}
