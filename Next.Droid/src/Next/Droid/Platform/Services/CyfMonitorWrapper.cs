/*
 * Exposes the static CYFMonitor.SensorData through the ICyfMonitorWrapper interface, reading it
 * fresh on each access.
 */
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Infrastructure.BotManager;
using AlmeTix.Shared;
using Xamarin.Forms;
using Akamai;

namespace Next.Droid.Platform.Services
{
    public class CyfMonitorWrapper : ICyfMonitorWrapper
    {
        public string SensorData => CYFMonitor.SensorData;
    }
}
