/*
 * Writes default request cookies into a WebView CookieManager for a fixed app host. One cookie
 * carries the current sensor data and the other carries the client's API consumer value. Sensor
 * data is cached in a static field so that a recent value can still be sent when the monitor has
 * none.
 */
using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Infrastructure;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure.BotManager;

namespace Next.Droid.Helpers
{
    public static class  CookieManagerExtensions
    {
        private static string s_sensorData;

        public static void AddDefaultCookies(this CookieManager cookieManager, string url)
        {
            cookieManager.SetCookie("https://app.retailer.example", @"X-acf-sensor-data=" + GetAkamaiSensorDataCookieValue()); 
            cookieManager.SetCookie("https://app.retailer.example", @"X-NXAPIConsumer=" + DeviceDetail.Current.Client.ApiConsumer);
        }

        /// <summary>
        /// The monitor's fresh value wins and replaces the cache. If it is empty, the last
        /// non-empty value is returned instead. If no value has ever been seen, an empty string is
        /// returned.
        /// </summary>
        public static string GetAkamaiSensorDataCookieValue()
        {
            var cyfMontitorWrapper = Ioc.Default.GetRequiredService<ICyfMonitorWrapper>();

            var sensorData = cyfMontitorWrapper.SensorData;

            if (!string.IsNullOrEmpty(sensorData))
            {
                s_sensorData = sensorData;

                return sensorData;
            }
           
            if (!string.IsNullOrEmpty(s_sensorData))
            {
                return s_sensorData;
            }

            return string.Empty;
        }
    }
}
