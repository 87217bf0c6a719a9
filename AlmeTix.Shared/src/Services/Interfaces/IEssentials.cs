/*
 * Wraps Xamarin.Essentials behind an interface covering main-thread dispatch, permissions,
 * sharing, device and app information, display, connectivity, and opening URIs, the dialer and the
 * browser.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Essentials;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IEssentials
    {
        bool IsMainThread { get; }
        void ShowSettingsUI();
        void BeginInvokeOnMainThread(Action action);
        /// <summary>
        /// The Func&lt;Task&gt; overload lets the awaited task cover async work run on the main
        /// thread, not just a synchronous action.
        /// </summary>
        Task InvokeOnMainThreadAsync(Action action);
        Task InvokeOnMainThreadAsync(Func<Task> funcTask);
        /// <summary>
        /// Every permission method requires T to be a Permissions.BasePermission subtype with a
        /// parameterless constructor.
        /// </summary>
        Task<PermissionStatus> RequestPermissionAsync<T>() where T : Permissions.BasePermission, new();
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : Permissions.BasePermission, new();
        bool ShouldShowPermissionRationale<T>() where T : Permissions.BasePermission, new();
        Task ShareRequestAsync(ShareTextRequest request);
        DeviceIdiom GetIdiom();
        string GetDeviceVersion();
        DevicePlatform GetPlatform();
        string GetVersionString();
        string GetBuildString();
        DisplayInfo GetDisplayInfo();
        string GetDeviceModel();
        /// <summary>
        /// This is the only event here; GetNetworkAccess gives the current state between
        /// notifications.
        /// </summary>
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
        NetworkAccess GetNetworkAccess();
        System.Collections.Generic.IEnumerable<ConnectionProfile> GetConnectionProfiles();
        Task TryOpenAsync(string uri);
        void OpenDialer(string phoneNumber);
        Task OpenBrowserAsync(Uri uri);
    }
}
