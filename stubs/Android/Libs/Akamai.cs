// Stand-in for the Akamai Bot Manager SDK binding (namespace Akamai): CYFMonitor, the sensor that collects device data for the bot-detection header.
namespace Akamai
{
    public static class CYFMonitor
    {
        // The sensor runs in Java, which is not here: no data collected.
        public static string SensorData => null;
        public static void Initialize(global::Android.App.Application application) { }
    }
}
