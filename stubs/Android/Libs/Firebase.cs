// Stand-in for the Xamarin.Firebase bindings (Analytics, Messaging, Remote Config): no Firebase backend here; events and values stay in process.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Gms.Tasks;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static FirebaseAnalytics _instance;
        readonly Dictionary<string, string> _userProperties = new Dictionary<string, string>();

        public static FirebaseAnalytics GetInstance(Context context) => _instance ??= new FirebaseAnalytics();

        public string UserId { get; private set; }
        public List<(string Name, Bundle Parameters)> LoggedEvents { get; } = new List<(string, Bundle)>();

        public void LogEvent(string name, Bundle parameters) => LoggedEvents.Add((name, parameters));
        public void SetUserId(string id) => UserId = id;
        public void SetUserProperty(string name, string value) => _userProperties[name] = value;
        public Task GetAppInstanceId() => new Task(null);

        public static class Event
        {
            public const string Login = "login";
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
        public Task GetToken() => new Task(null);
    }
}

namespace Firebase.RemoteConfig
{
    public class FirebaseRemoteConfig : Java.Lang.Object
    {
        public const int LastFetchStatusSuccess = -1, LastFetchStatusNoFetchYet = 0, LastFetchStatusFailure = 1, LastFetchStatusThrottled = 2;
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();
        public IFirebaseRemoteConfigInfo Info { get; } = new ConfigInfo();

        public Task EnsureInitialized() => new Task(null);
        public Task FetchAndActivate() => new Task(null);
        public ICollection<string> GetKeysByPrefix(string prefix) => _values.Keys.Where(k => k.StartsWith(prefix ?? "")).ToList();
        public bool GetBoolean(string key) => _values.TryGetValue(key, out var v) && (v == "1" || string.Equals(v, "true", System.StringComparison.OrdinalIgnoreCase));
        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v : "";

        sealed class ConfigInfo : Java.Lang.Object, IFirebaseRemoteConfigInfo
        {
            public int LastFetchStatus => LastFetchStatusNoFetchYet;
        }
    }

    public interface IFirebaseRemoteConfigInfo : Android.Runtime.IJavaObject
    {
        int LastFetchStatus { get; }
    }
}
