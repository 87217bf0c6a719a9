// Stand-in for Xamarin.Facebook (Android SDK binding): no Facebook backend here; logged events stay in process.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.Facebook
{
    public enum LoggingBehavior
    {
        Requests,
        IncludeAccessTokens,
        IncludeRawResponses,
        Cache,
        AppEvents,
        DeveloperErrors,
        GraphApiDebugWarning,
        GraphApiDebugInfo,
    }

    public static class FacebookSdk
    {
        static readonly HashSet<LoggingBehavior> _behaviors = new HashSet<LoggingBehavior>();

        public static bool IsDebugEnabled { get; set; }
        public static void AddLoggingBehavior(LoggingBehavior behavior) => _behaviors.Add(behavior);
        public static bool IsLoggingBehaviorEnabled(LoggingBehavior behavior) => IsDebugEnabled && _behaviors.Contains(behavior);
    }
}

namespace Xamarin.Facebook.AppEvents
{
    public class AppEventsLogger : Java.Lang.Object
    {
        readonly List<(string Name, Bundle Parameters)> _pending = new List<(string, Bundle)>();

        public static Application ActivatedApplication { get; private set; }
        public static void ActivateApp(Application application) => ActivatedApplication = application;
        public static AppEventsLogger NewLogger(Context context) => new AppEventsLogger();

        public void LogEvent(string eventName, Bundle parameters) => _pending.Add((eventName, parameters));
        public void Flush() => _pending.Clear();
    }
}
