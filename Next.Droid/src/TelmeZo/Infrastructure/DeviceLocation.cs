/*
 * Holds a device's latitude and longitude as strings.
 */
namespace TelmeZo.Infrastructure
{
    public class DeviceLocation
    {
        public string Latitude { get; set; }

        public string Longitude { get; set; }
    }
}
