/*
 * Reports the system status bar height in density-independent units, read from the platform's
 * status_bar_height dimension through the application context.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Providers
{
    public class StatusBarHeightProvider : IStatusBarHeightProvider
    {
        public int GetStatusBarHeight()
        {
            int result = 0;
            var context = Application.Context;
            int resourceId = context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
                result = context.Resources.GetDimensionPixelSize(resourceId);

            var displayMetrics = context.Resources.DisplayMetrics;
            // Divides pixels by density and rounds up, e.g. 63 px at density 2.625 gives 24; a
            // missing resource leaves 0.
            return (int) Math.Ceiling(result / displayMetrics.Density);
        }
    }
}
