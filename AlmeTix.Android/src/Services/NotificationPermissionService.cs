/*
 * Reads and requests the Android permission to post notifications, and reports push status to
 * _exponeaTrackingService. GetCurrentStatusAsync computes the status synchronously from the
 * current activity and wraps it in a finished task. RequestAsync only starts the system prompt.
 * CanRequest allows a request only on API 33 and later, and only while IsOnboarding is true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;

namespace AlmeTix.Android.Services;

public class NotificationPermissionService : INotificationPermissionService
{
    public event EventHandler PermissionGranted;

    public bool CanRequest => Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu && IsOnboarding;
    public bool IsOnboarding { get; set; }

    /// <summary>
    /// This is resolved from Ioc.Default when the instance is created, so that container must
    /// already hold an IExponeaTrackingService.
    /// </summary>
    readonly IExponeaTrackingService _exponeaTrackingService = Ioc.Default.GetRequiredService<IExponeaTrackingService>();

    public Task<NotificationPermissionStatus> GetCurrentStatusAsync()
    {
        return Task.FromResult(GetCurrentStatus());
    }

    NotificationPermissionStatus GetCurrentStatus()
    {
        var activity = Platform.CurrentActivity;

        // On API 26 and above, notifications count as Denied if they are off for the app or if any
        // single channel has importance None. Older versions, or a missing NotificationManager,
        // fall through to NotificationManagerCompat, which checks only the app-wide switch.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O && activity.GetSystemService(Context.NotificationService) is NotificationManager notificationManager)
        {
            // Check if notifications are enabled globally
            if (!notificationManager.AreNotificationsEnabled())
            {
                return NotificationPermissionStatus.Denied;
            }

            // On Android 8.0+, check if any notification channel is disabled.
            var channels = notificationManager.NotificationChannels;

            if (channels != null)
            {
                foreach (var channel in channels)
                {
                    if (channel.Importance == NotificationImportance.None)
                    {
                        return NotificationPermissionStatus.Denied;
                    }
                }
            }

            return NotificationPermissionStatus.Authorized;
        }

        var isNotificationsEnabled = NotificationManagerCompat.From(activity).AreNotificationsEnabled();
        if (!isNotificationsEnabled)
        {
            return NotificationPermissionStatus.Denied;
        }
        else
        {
            return NotificationPermissionStatus.Authorized;
        }
    }

    public Task RequestAsync()
    {
        var notificationPermission = new[] { Manifest.Permission.PostNotifications };

        var activity = Platform.CurrentActivity;

        if (activity.CheckSelfPermission(Manifest.Permission.PostNotifications) != global::Android.Content.PM.Permission.Granted)
        {
            // The user's answer arrives later through the activity's permission result callback
            // under this request code. The returned task completes at once and carries no result,
            // and nothing is requested when permission is already granted.
            activity.RequestPermissions(notificationPermission, 11111);
        }

        return Task.CompletedTask;
    }

    public void TrackNotificationStatus(string deviceToken, bool notificationsEnabled)
    {
        // The date comes day first and no field is zero-padded, so a time of 07:05:09 appears as
        // 7:5:9.
        var time
            = $"{DateTime.Now.Day}/{DateTime.Now.Month}/{DateTime.Now.Year}, {DateTime.Now.Hour}:{DateTime.Now.Minute}:{DateTime.Now.Second}";

        var exponeaDictionary = new Dictionary<string, object>
        {
            { "google_push_notification_authorised", notificationsEnabled ? "True" : "False" },
            { "google_push_notification_id", deviceToken },
            { "google_push_notification_timestamp", time }
        };

        _exponeaTrackingService.TrackEvent("push_status", exponeaDictionary);
    }
}
