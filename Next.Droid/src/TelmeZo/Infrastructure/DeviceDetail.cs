/*
 * Bundles device and client information, both built once in the constructor through their Create
 * factories. Current resolves the registered IDeviceDetail from the container on every access.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using AlmeTix.Shared;
using Xamarin.Essentials;

namespace TelmeZo.Infrastructure
{
    public class DeviceDetail : IDeviceDetail
    {
        public static IDeviceDetail Current => Ioc.Default.GetRequiredService<IDeviceDetail>();
        public string DetailType => "W";
        public ClientInformation Client { get; }

        public DeviceDetail()
        {
            this.Device = DeviceInformation.Create();
            this.Client = ClientInformation.Create();
        }
        public DeviceInformation Device { get; }

    }
}
