using System;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// The push notification permission status.
    /// </summary>
    public enum NotificationPermissionStatus
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Notifications are granted.
        /// </summary>
        Granted,

        /// <summary>
        /// Notifications are denied.
        /// </summary>
        Denied,

        /// <summary>
        /// Notifications are granted (the platform's name for Granted).
        /// </summary>
        Authorized = Granted
    }

    /// <summary>
    /// Provides status and management methods for obtaining push notification permission.
    /// </summary>
    public interface INotificationPermissionService
    {
        /// <summary>
        /// Requests a refresh of the current permission status.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        Task<NotificationPermissionStatus> GetCurrentStatusAsync();

        /// <summary>
        /// Requests push notification permission from the OS.
        /// </summary>
        Task RequestAsync();

        /// <summary>
        /// Raised when permission is granted, so listeners need not poll GetCurrentStatusAsync.
        /// </summary>
        event EventHandler PermissionGranted;

        /// <summary>
        /// Whether a prompt can still be shown; once the OS has answered, a request may no longer
        /// display anything.
        /// </summary>
        bool CanRequest { get; }
        bool IsOnboarding { get; set; }
        /// <summary>
        /// Reports the device token together with whether notifications are enabled.
        /// </summary>
        void TrackNotificationStatus(string deviceToken, bool notificationsEnabled);
    }
}
