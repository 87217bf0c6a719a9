using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// IEssentials over Xamarin.Essentials, so view models and services reach the device through
    /// an interface.
    /// </summary>
    public class Essentials : IEssentials
    {
        public bool IsMainThread => MainThread.IsMainThread;

        public void ShowSettingsUI() => AppInfo.ShowSettingsUI();

        public void BeginInvokeOnMainThread(Action action) => MainThread.BeginInvokeOnMainThread(action);

        public Task InvokeOnMainThreadAsync(Action action) => MainThread.InvokeOnMainThreadAsync(action);

        public Task InvokeOnMainThreadAsync(Func<Task> funcTask) => MainThread.InvokeOnMainThreadAsync(funcTask);

        public Task<PermissionStatus> RequestPermissionAsync<T>() where T : Permissions.BasePermission, new() => Permissions.RequestAsync<T>();

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : Permissions.BasePermission, new() => Permissions.CheckStatusAsync<T>();

        public bool ShouldShowPermissionRationale<T>() where T : Permissions.BasePermission, new() => Permissions.ShouldShowRationale<T>();

        public Task ShareRequestAsync(ShareTextRequest request) => Share.RequestAsync(request);

        public DeviceIdiom GetIdiom() => DeviceInfo.Idiom;

        public string GetDeviceVersion() => DeviceInfo.VersionString;

        public DevicePlatform GetPlatform() => DeviceInfo.Platform;

        public string GetVersionString() => AppInfo.VersionString;

        public string GetBuildString() => AppInfo.BuildString;

        public DisplayInfo GetDisplayInfo() => DeviceDisplay.MainDisplayInfo;

        public string GetDeviceModel() => DeviceInfo.Model;

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add => Connectivity.ConnectivityChanged += value;
            remove => Connectivity.ConnectivityChanged -= value;
        }

        public NetworkAccess GetNetworkAccess() => Connectivity.NetworkAccess;

        public IEnumerable<ConnectionProfile> GetConnectionProfiles() => Connectivity.ConnectionProfiles;

        public Task TryOpenAsync(string uri) => Launcher.TryOpenAsync(uri);

        public void OpenDialer(string phoneNumber) => PhoneDialer.Open(phoneNumber);

        public Task OpenBrowserAsync(Uri uri) => Browser.OpenAsync(uri);
    }
}
