/*
 * Supplies sensor data, with HeaderName declared as an interface constant naming the header that
 * carries it.
 */
namespace AlmeTix.Shared.Infrastructure.BotManager
{
    public interface ICyfMonitorWrapper
    {
        public const string HeaderName = "X-acf-sensor-data";

        string SensorData { get; }
    }
}
