// Stand-in for Mono.Android's Android.Content.PM: package manager, package info and the manifest enums.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, UserLandscape = 11, Locked = 14, FullUser = 13 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    [Flags] public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192, FontScale = 1073741824 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128, Signatures = 64, SigningCertificates = 134217728 }



    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode { get; set; }
    }



    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public Android.OS.Bundle MetaData { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public static readonly List<(string action, string package)> Handlers = new List<(string, string)>();
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) =>
            Handlers.Where(h => h.action == intent.Action).Select(h => new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = h.package } }).ToList();
        public const string FeatureCameraFlash = "android.hardware.camera.flash";
        static string versionName;
        static int? versionCode;
        public static string VersionName { get => versionName ??= Manifest("versionName") ?? "1.0"; set => versionName = value; }
        public static int VersionCode { get => versionCode ??= int.TryParse(Manifest("versionCode"), out var v) ? v : 1; set => versionCode = value; }
        internal static string Manifest(string attribute)
        {
            if (!System.IO.File.Exists(ManifestPath)) return null;
            var root = XDocument.Load(ManifestPath).Root;
            return (string)(root.Attribute(attribute) ?? root.Attribute((XNamespace)"http://schemas.android.com/apk/res/android" + attribute));
        }
        public static readonly HashSet<string> GrantedPermissions = new HashSet<string>();
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, (int)flags);
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != Android.App.Application.PackageNameValue && !InstalledPackages.Contains(packageName)) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = VersionName, VersionCode = VersionCode, LongVersionCode = VersionCode };
        }
        public static string ManifestPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            GetPackageInfo(packageName, flags);
            var meta = new Android.OS.Bundle();
            XNamespace a = "http://schemas.android.com/apk/res/android";
            if (System.IO.File.Exists(ManifestPath))
                foreach (var e in XDocument.Load(ManifestPath).Descendants("meta-data")) meta.PutString((string)e.Attribute(a + "name"), (string)e.Attribute(a + "value"));
            return new ApplicationInfo { PackageName = packageName, MetaData = meta };
        }
        public Permission CheckPermission(string permName, string packageName) => GrantedPermissions.Contains(permName) ? Permission.Granted : Permission.Denied;
        public bool HasSystemFeature(string name) => false;
        public Intent GetLaunchIntentForPackage(string packageName) => InstalledPackages.Contains(packageName) ? new Intent(Intent.ActionMain).SetPackage(packageName) : null;

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
