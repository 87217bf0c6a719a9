/*
 * Platform helpers for reading configuration and resources. GetStringFromManifest reads a value
 * from the application's manifest meta-data bundle. GenerateBitmapDescriptorFromRes rasterises a
 * drawable resource into a bitmap that Google Maps can use, for example as a marker icon.
 */
using System;

using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;

namespace Next.Droid.Helpers
{
    public class PlatformResourceHelper
    {
        /// <summary>
        /// Get manifest.xml meta_tag
        /// </summary>
        /// <param name="key">Key to find</param>
        /// <param name="packageName">Application package</param>
        /// <returns>Meta-data Object</returns>
        public static string GetStringFromManifest(string key, string packageName)
        {
            // An empty or null key returns an empty string without querying the package manager.
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            var metaData = Android.App.Application.Context.PackageManager
                .GetApplicationInfo(packageName, PackageInfoFlags.MetaData).MetaData;

            if (metaData.ContainsKey(key))
            {
                // Meta-data values can be strings, numbers or booleans, so ToString turns any of
                // them into text.
                return metaData.Get(key).ToString();
            }

            return string.Empty;
        }

        public static BitmapDescriptor GenerateBitmapDescriptorFromRes
            (Context context, int resId)
        {
            // The drawable must have a positive intrinsic size, because the bitmap is created at
            // exactly that width and height.
            Drawable drawable = ContextCompat.GetDrawable(context, resId);
            // Bounds must be set before Draw, or the drawable would paint into an empty rectangle.
            drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            // ARGB_8888 keeps an alpha channel, so transparent parts of the icon stay transparent
            // on the map.
            Bitmap bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);
            drawable.Draw(canvas);
            return BitmapDescriptorFactory.FromBitmap(bitmap);
        }
    }
}
