/*
 * Judges whether the active network is fast enough from the downstream bandwidth Android reports
 * for it.
 */
using Android.Content;
using Android.Net;
using AlmeTix.Shared.Helpers;
using Xamarin.Essentials;

namespace AlmeTix.Android.Helpers
{
    public class ConnectivityHelper : IConnectivityHelper
    {
        public bool CheckLTEStatus()
        {
            try
            {
                var connectivityManager = (ConnectivityManager)Platform.CurrentActivity.GetSystemService(Context.ConnectivityService);

                var bandwidth = connectivityManager.GetNetworkCapabilities(connectivityManager.ActiveNetwork).LinkDownstreamBandwidthKbps;

                // Integer division turns Kbps into whole Mbps, so 10999 gives 10 and false, and
                // 11000 gives 11 and true.
                return (bandwidth / 1000) > 10;
            }
            catch (System.Exception)
            {
                // Any failure in these lookups reads as a slow network.
                return false;
            }
        }
    }
}
