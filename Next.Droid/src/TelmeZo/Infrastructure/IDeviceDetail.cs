namespace TelmeZo.Infrastructure
{
    /// <summary>
    /// The device and app details sent with API requests.
    /// </summary>
    public interface IDeviceDetail
    {
        string DetailType { get; }
        ClientInformation Client { get; }
        DeviceInformation Device { get; }
    }
}
