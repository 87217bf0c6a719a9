/*
 * Marker data for the map clustering library: a fixed position, a store type used to pick the pin
 * icon, and a branch id, with an always empty title and snippet. The handle constructor lets the
 * Java runtime recreate the wrapper.
 */
using System;
using Com.Google.Maps.Android.Clustering;
using TelmeZo.Enumerations;

namespace Next.Droid.Platform.Controls
{
    public class StoreLocatorClusterItem : Java.Lang.Object, IClusterItem
    {
        public Android.Gms.Maps.Model.LatLng Position { get; set; }
        public StoreType StoreType { get; set; }
        public string BranchId { get; set; }

        public string Snippet => string.Empty;

        public string Title => string.Empty;

        public StoreLocatorClusterItem(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public StoreLocatorClusterItem(double lat, double lng, StoreType storeType, string branchId)
        {
            Position = new Android.Gms.Maps.Model.LatLng(lat, lng);
            StoreType = storeType;
            BranchId = branchId;
        }
    }
}
