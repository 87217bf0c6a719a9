/*
 * Cluster renderer for the store map that gives each single store marker a pin icon chosen by
 * store type, and draws clusters in black with their exact size as bucket. All three pins are
 * built from the same drawable, so every store type currently shows the same icon.
 */
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android.Clustering;
using Com.Google.Maps.Android.Clustering.View;
using Next.Droid.Helpers;
using TelmeZo.Enumerations;
using Java.Lang;
using System;
using Android.Graphics;
using AlmeTix.Android;
using Android.Text;
using Android.Widget;

namespace Next.Droid.Platform.Controls
{
    public class StoreLocatorClusterRenderer : DefaultClusterRenderer
    {
        public BitmapDescriptor NextStorePin { get; }
        public BitmapDescriptor ClearancePin { get; }
        public BitmapDescriptor NextHomePin { get; }

        public StoreLocatorClusterRenderer(Context context, GoogleMap map, ClusterManager clusterManager) : base(context, map, clusterManager)
        {
            NextStorePin = PlatformResourceHelper.GenerateBitmapDescriptorFromRes(context, Resource.Drawable.store_locator_pin);
            ClearancePin = PlatformResourceHelper.GenerateBitmapDescriptorFromRes(context, Resource.Drawable.store_locator_pin);
            NextHomePin = PlatformResourceHelper.GenerateBitmapDescriptorFromRes(context, Resource.Drawable.store_locator_pin);
        }

        protected override void OnBeforeClusterItemRendered(Java.Lang.Object cluster, MarkerOptions markerOptions)
        {
            // Items given to the cluster manager must be StoreLocatorClusterItem, because the cast
            // result is used without a null check.
            var clusterItem = cluster as StoreLocatorClusterItem;
            markerOptions.SetIcon(GetStoreBitMap(clusterItem.StoreType));
        }

        public BitmapDescriptor GetStoreBitMap(StoreType storeType)
        {
            switch (storeType)
            {
                case StoreType.AllStore:
                    return NextStorePin;
                case StoreType.Clerance:
                    return ClearancePin;
                case StoreType.Home:
                    return NextHomePin;
                // Any other store type, including enum values added later, gets the standard store
                // pin.
                default:
                    return NextStorePin;
            }
        }
        protected override int GetBucket(ICluster cluster)
        {
            // The bucket is the cluster's exact size, so no two sizes share a bucket.
            return cluster.Size;
        }

        protected override int GetColor(int clusterSize)
        {
            return (int)Color.Black;
        }
    }
}
