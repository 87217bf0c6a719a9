using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace Next.Droid.Helpers
{
    public class BuildVersionNumberHelper
    {
        /// <summary>
        /// Gets the version number of the app with version code
        /// </summary>
        /// <returns>The version number</returns>
        public static string GetVersionNumber()
        {
            var info = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0);

            return $"{info.VersionName} ({info.VersionCode})";
        }
    }
}
