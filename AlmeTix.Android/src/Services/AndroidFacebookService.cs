/*
 * Sends named analytics events through the Facebook SDK's AppEventsLogger on Android. Initialize
 * turns on SDK debug logging for several categories, activates app event tracking for the
 * application and sets the static flag that IsInitialized reports. SendEvent turns a dictionary
 * into a Bundle, logs it and flushes at once. Each thread keeps its own logger holder. That holder
 * builds a new logger whenever the current activity differs from the one it was created with.
 */
using System.Collections.Generic;
using System.Threading;
using Android.OS;
using Android.Widget;
using Xamarin.Facebook;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using AndroidApp = Android.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using Xamarin.Essentials;
using Xamarin.Facebook.AppEvents;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Android.Services;

public class AndroidFacebookService : IFacebookService
{
    /// <summary>
    /// There is one holder per thread, created on that thread's first access. Its constructor reads
    /// Platform.CurrentActivity at that moment.
    /// </summary>
    static readonly ThreadLocal<FacebookEventsLoggerInfo> _facebookSdkLogger = new(() => new FacebookEventsLoggerInfo());
    static bool s_initialized = false;

    static void InitializeFacebookSdkDebug()
    {
        FacebookSdk.IsDebugEnabled = true;
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.AppEvents);
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.DeveloperErrors);
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.Cache);
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.GraphApiDebugInfo);
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.GraphApiDebugWarning);
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.IncludeRawResponses);
        FacebookSdk.AddLoggingBehavior(LoggingBehavior.Requests);
    }

    static AppEventsLogger FacebookSdkLogger
    {
        get
        {
            var sdkLogger = _facebookSdkLogger.Value;
            // The activities are compared by reference. After any activity switch, the next access
            // replaces the logger with one bound to the new current activity.
            if (sdkLogger.Activity != Platform.CurrentActivity)
            {
                sdkLogger.Recreate();
            }

            return sdkLogger.Logger;
        }
    }

    public static void Initialize(AndroidApp.Application application)
    {
        InitializeFacebookSdkDebug();
        AppEventsLogger.ActivateApp(application);
        s_initialized = true;
    }

    public void SendEvent(string eventName, IReadOnlyDictionary<string, object> eventData)
    {
        Bundle dataBundle = new Bundle();

        if (eventData is not null)
        {
            // Only string, double, int and decimal values are copied. Null values and values of
            // any other type match no case and are left out of the bundle.
            foreach (var (key, value) in eventData)
            {
                switch (value)
                {
                    case string str:
                        dataBundle.PutString(key, str);
                        break;

                    case double num:
                        dataBundle.PutDouble(key, num);
                        break;

                    // Every supported number is stored as a double, so int 3 arrives as 3.0 and
                    // decimal 9.99m as the nearest double.
                    case int num:
                        dataBundle.PutDouble(key, num);
                        break;

                    case decimal num:
                        dataBundle.PutDouble(key, (double)num);
                        break;
                }
            }
        }

        // A null eventData still logs the event, with an empty bundle. Flush pushes queued events
        // out straight away rather than leaving them queued.
        FacebookSdkLogger.LogEvent(eventName, dataBundle);
        FacebookSdkLogger.Flush();
    }

    public bool IsInitialized => s_initialized;

    /// <summary>Contains instance and lifecycle info for AppEventsLogger.</summary>
    class FacebookEventsLoggerInfo
    {
        public FacebookEventsLoggerInfo()
        {
            Recreate();
        }

        public AppEventsLogger Logger { get; private set; }

        public AndroidApp.Activity Activity { get; private set; }

        /// <summary>Recreates the logger.</summary>
        public void Recreate()
        {
            Activity = Platform.CurrentActivity;
            Logger = AppEventsLogger.NewLogger(Activity);
        }
    }
}
