// Stands in for Xamarin.Essentials (the served build throws on this machine): the device, display, thread,
// clipboard, launcher, permission, connectivity, file-system and version members the app calls, answering
// for one Android phone running on this machine. Android's Platform class lives in stubs/Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public static class MainThread
    {
        // The main thread is the one that first used MainThread (the app's start-up thread); work from other
        // threads is posted to its synchronization context when it has one, else run at once.
        private static readonly Thread _mainThread;
        private static readonly SynchronizationContext _mainContext;

        static MainThread()
        {
            _mainThread = Thread.CurrentThread;
            _mainContext = SynchronizationContext.Current;
        }

        public static bool IsMainThread => Thread.CurrentThread == _mainThread;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread || _mainContext == null)
                action();
            else
                _mainContext.Post(_ => action(), null);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
            => InvokeOnMainThreadAsync(() => { action(); return Task.CompletedTask; });

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            if (IsMainThread)
                return funcTask();
            var tcs = new TaskCompletionSource<object>();
            BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await funcTask().ConfigureAwait(false);
                    tcs.TrySetResult(null);
                }
                catch (Exception ex)
                {
                    tcs.TrySetException(ex);
                }
            });
            return tcs.Task;
        }
    }

    public enum DisplayOrientation { Unknown, Portrait, Landscape }

    public enum DisplayRotation { Unknown, Rotation0, Rotation90, Rotation180, Rotation270 }

    public readonly struct DisplayInfo : IEquatable<DisplayInfo>
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
            Rotation = rotation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }

        public bool Equals(DisplayInfo other)
            => Width.Equals(other.Width) && Height.Equals(other.Height) && Density.Equals(other.Density)
               && Orientation == other.Orientation && Rotation == other.Rotation;

        public override bool Equals(object obj) => obj is DisplayInfo other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Width, Height, Density, Orientation, Rotation);
        public override string ToString() => $"Height: {Height}, Width: {Width}, Density: {Density}, Orientation: {Orientation}, Rotation: {Rotation}";
    }

    public static class DeviceDisplay
    {
        // The phone this machine stands for: a 1080 x 2340 pixel portrait screen at 2.75 pixels per unit.
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 2340, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) { _name = name; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name);
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    // An enum here (a struct of named values in the library): the app also matches it as a constant,
    // "DeviceInfo.Idiom is DeviceIdiom.Tablet".
    public enum DeviceIdiom { Unknown, Phone, Tablet }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static string Model => "Android";
        public static string VersionString => "13";
        public static Version Version => new Version(13, 0);
    }

    public static class AppInfo
    {
        private static Version EntryVersion => Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0, 0);

        public static string Name => Assembly.GetEntryAssembly()?.GetName().Name ?? "App";
        public static string VersionString => EntryVersion.ToString(3);
        public static string BuildString => Math.Max(EntryVersion.Revision, 0).ToString();

        // There is no system settings screen on this machine to show.
        public static void ShowSettingsUI() { }
    }

    public static class VersionTracking
    {
        private static readonly List<string> _versions = new List<string>();

        public static string CurrentVersion => AppInfo.VersionString;

        public static bool IsFirstLaunchForCurrentVersion { get; private set; }

        public static void Track()
        {
            lock (_versions)
            {
                IsFirstLaunchForCurrentVersion = !_versions.Contains(CurrentVersion);
                if (IsFirstLaunchForCurrentVersion)
                    _versions.Add(CurrentVersion);
            }
        }
    }

    public static class Clipboard
    {
        private static string _text;

        public static Task SetTextAsync(string text)
        {
            Volatile.Write(ref _text, text);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        // Any absolute URI has a handler on the stand-in device; opening it hands it to the system.
        public static Task<bool> CanOpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri)) throw new ArgumentNullException(nameof(uri));
            return Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out _));
        }

        public static Task OpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri)) throw new ArgumentNullException(nameof(uri));
            Handed?.Invoke("VIEW " + uri);
            return Task.CompletedTask;
        }

        /// <summary>What the device's system is handed to open in another app (a link, a share), as Android's intent would carry it.</summary>
        public static event Action<string> Handed;
        internal static void Hand(string what) => Handed?.Invoke(what);

        public static async Task<bool> TryOpenAsync(string uri)
        {
            if (!await CanOpenAsync(uri))
                return false;
            await OpenAsync(uri);
            return true;
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Launcher.Hand("VIEW " + uri);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            throw new FeatureNotSupportedException("This device has no phone dialer.");
        }
    }

    public class ShareTextRequest
    {
        public ShareTextRequest() { }
        public ShareTextRequest(string text) { Text = text; }
        public ShareTextRequest(string text, string title) { Text = text; Title = title; }

        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
                throw new ArgumentException("Text or Uri must be set.", nameof(request));
            Launcher.Hand("SEND text=\"" + string.Join(" ", new[] { request.Text, request.Uri }).Trim() + "\"");
            return Task.CompletedTask;
        }
    }

    public static class FileSystem
    {
        public static string CacheDirectory
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), AppInfo.Name, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; set; }
        public string ContentType { get; set; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class MediaPicker
    {
        // The gallery or camera stays open until the device's user hands it a picture (Photo); a
        // second open replaces the first, as only one picker shows at a time.
        private static TaskCompletionSource<FileResult> _open;

        public static Task<FileResult> PickPhotoAsync()
            => (_open = new TaskCompletionSource<FileResult>(TaskCreationOptions.RunContinuationsAsynchronously)).Task;

        public static Task<FileResult> CapturePhotoAsync() => PickPhotoAsync();

        /// <summary>The picture taken or chosen in the open picker; false when no picker is open.</summary>
        public static bool Photo(string fullPath)
            => Interlocked.Exchange(ref _open, null)?.TrySetResult(new FileResult(fullPath)) ?? false;
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            // Each permission starts not granted; a request is answered by the user of the stand-in device, who grants it.
            private static readonly Dictionary<Type, PermissionStatus> _statuses = new Dictionary<Type, PermissionStatus>();

            public virtual Task<PermissionStatus> CheckStatusAsync()
            {
                lock (_statuses)
                    return Task.FromResult(_statuses.TryGetValue(GetType(), out var status) ? status : PermissionStatus.Denied);
            }

            public virtual Task<PermissionStatus> RequestAsync()
            {
                lock (_statuses)
                    _statuses[GetType()] = PermissionStatus.Granted;
                return Task.FromResult(PermissionStatus.Granted);
            }

            public virtual bool ShouldShowRationale() => false;
        }

        public class LocationWhenInUse : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().RequestAsync();

        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().ShouldShowRationale();
    }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        // The stand-in device has no location provider: it knows a position only once one is set here.
        public static Location Current { get; set; }

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Current);
        public static Task<Location> GetLocationAsync() => Task.FromResult(Current);
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = connectionProfiles;
        }

        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        // The stand-in device is online over this machine's wired connection, and stays so.
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.Ethernet };

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
