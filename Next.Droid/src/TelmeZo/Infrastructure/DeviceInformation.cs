/*
 * Collects device facts for API calls: model, SDK-based OS version, time-zone offset, tablet and
 * high-resolution flags, and screen metrics from the current activity's default display. Create
 * sets the time zone and then computes the flags. Screen is built on first access. Without a
 * current activity, both flags stay false and the screen gets fixed fallback values.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Infrastructure;
using System;
using System.Collections.Generic;
using AlmeTix.Shared;
using Xamarin.Essentials;

namespace TelmeZo.Infrastructure
{
    public class DeviceInformation
    {
        private ScreenInformation _screen;

        public string DeviceModel => Build.Model;

        public string DeviceOSName => "Android";

        /// <summary>
        /// Casts the SDK level to an integer and appends ".0"; for example, API level 33 gives
        /// "33.0".
        /// </summary>
        public string DeviceOSVersion => $"{(int)Build.VERSION.SdkInt}.0";

        public DeviceLocation Location { get; set; }

        public string TimeZone { get; set; }

        /// <summary>
        /// Built lazily on the first read, from whatever activity is current then; fallback values
        /// created with no activity are kept from then on.
        /// </summary>
        public ScreenInformation Screen => _screen ?? (_screen = ScreenInformation.Create());

        public string DeviceName { get; set; }

        public bool IsHighRes { get; set; }

        public bool IsTabletDevice { get; set; }

        /// <summary>
        /// On phones, only these exact densities count as low resolution; any other DensityDpi
        /// value is treated as high resolution.
        /// </summary>
        private List<DisplayMetricsDensity> lowResScreens = new List<DisplayMetricsDensity>() {
            DisplayMetricsDensity.Low, //ldpi
            DisplayMetricsDensity.High, //hdpi
            DisplayMetricsDensity.Xhigh //xhdpi
        };

        /// <summary>
        /// Exceptions are caught and ignored, so Create always returns; any flag already set keeps
        /// its value.
        /// </summary>
        private void SetIsTabletDevice()
        {
            try
            {
                var display = Xamarin.Essentials.Platform.CurrentActivity?.WindowManager?.DefaultDisplay;
                if (display == null)
                    return;

                Point size = new Point();
                display.GetRealSize(size);

                DisplayMetrics metrics = new DisplayMetrics();
                display.GetRealMetrics(metrics);

                // DENSITY CHECK
                float width = metrics.WidthPixels / metrics.Xdpi;
                float height = metrics.HeightPixels / metrics.Ydpi;
                double inches = System.Math.Sqrt(System.Math.Pow(width, 2) + System.Math.Pow(height, 2));
                IsTabletDevice = inches > 7.4D;

                // Tablets are always high resolution; only phones go through the density check.
                IsHighRes = true;
                if (IsTabletDevice != true)
                {
                    IsHighRes = !lowResScreens.Contains((DisplayMetricsDensity)metrics.DensityDpi);
                }
            }
            catch(System.Exception)
            {
                
            }
        }

        /// <summary>
        /// Call this rather than the constructor
        /// </summary>
        public static DeviceInformation Create()
        {
            // The offset is TimeSpan text, such as "01:00:00" for UTC+1 or "-05:00:00" for UTC-5.
            var device = new DeviceInformation { Location = null, TimeZone = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).ToString() };
            device.SetIsTabletDevice();
            return device;
        }
    }

    public class ScreenInformation
    {
        public bool IsRetina { get; set; }

        /// <summary>
        /// Fills the size fields from the display's real pixel size, with BoundsWidth equal to the
        /// width in pixels; without a display it uses fixed placeholder values. IsRetina and
        /// ColourDepth are not set here.
        /// </summary>
        public static ScreenInformation Create()
        {
            var screen = new ScreenInformation();
            var display = Xamarin.Essentials.Platform.CurrentActivity?.WindowManager?.DefaultDisplay;
            if (display != null)
            {
                Point size = new Point();
                display.GetRealSize(size);

                DisplayMetrics displayMetrics = new DisplayMetrics();
                display.GetRealMetrics(displayMetrics);

                screen.Height = $"{size.Y}";
                screen.Width = $"{size.X}";
                screen.PixelDensity = displayMetrics.Density;
                screen.Xdpi = displayMetrics.Xdpi;
                screen.Ydpi = displayMetrics.Ydpi;
                screen.BoundsWidth = size.X;
            }
            else
            {
                screen.Height = "10";
                screen.Width = "10";
                screen.PixelDensity = 15.0f;
                screen.Xdpi = 100.0f;
                screen.Ydpi = 100.0f;
                screen.BoundsWidth = 100.0f;
            }

            return screen;
        }

        public string Width { get; set; }

        public string Height { get; set; }

        public float PixelDensity { get; set; }

        public float Xdpi { get; set; }

        public float Ydpi { get; set; }

        public string ColourDepth { get; set; }

        public float BoundsWidth { get; set; }
    }
}
