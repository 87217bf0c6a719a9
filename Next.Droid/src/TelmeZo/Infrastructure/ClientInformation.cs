/*
 * Describes the calling app to the API: fixed "Android" consumer and user-agent values, vendor id
 * "1", a plugin list, an app mode, and the installed version name.
 */
using AndroidX.Navigation;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Java.Lang;
using System.Collections.Generic;
using Xamarin.Essentials;
using Application = Android.App.Application;

namespace TelmeZo.Infrastructure
{
    public class ClientInformation
    {
        public string ApiConsumer => "Android";
        /// <summary>
        /// Queries the PackageManager on every read, not once.
        /// </summary>
        public string ApiConsumerVersion => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;

        public List<object> Plugins { get; set; } = new List<object>();
        public string VendorId => "1";
        /// <summary>
        /// Call this rather than the constructor
        /// </summary>
        public static ClientInformation Create()
        {
            return new ClientInformation();
        }

        public string UserAgent => "Android";

        public AppMode AppMode { get; set; }
    }
}
