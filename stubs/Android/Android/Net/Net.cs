// Stand-in for Mono.Android's Android.Net (Uri, connectivity) and the small system services the app asks for: input methods, accessibility, telephony, speech, settings, locations, preferences.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string s;
        readonly System.Uri u;
        Uri(string s) { this.s = s; System.Uri.TryCreate(s, UriKind.Absolute, out u); }
        public static Uri Parse(string uriString) => new Uri(uriString ?? "");
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");
        public static string Decode(string s) => System.Uri.UnescapeDataString(s ?? "");
        public static Uri Empty { get; } = new Uri("");
        public string Scheme => u?.Scheme ?? (s.Contains(':') ? s.Substring(0, s.IndexOf(':')) : null);
        public string Host => u != null && u.Host != "" ? u.Host : null;
        public int Port => u?.IsDefaultPort == false ? u.Port : -1;
        public string Path => u != null ? System.Uri.UnescapeDataString(u.AbsolutePath) : s;
        public string EncodedPath => u?.AbsolutePath;
        public string Query => u == null || u.Query == "" ? null : System.Uri.UnescapeDataString(u.Query.Substring(1));
        public string EncodedQuery => u == null || u.Query == "" ? null : u.Query.Substring(1);
        public string Fragment => u == null || u.Fragment == "" ? null : System.Uri.UnescapeDataString(u.Fragment.Substring(1));
        public string Authority => u?.Authority;
        public IList<string> PathSegments => (u?.AbsolutePath ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).Select(System.Uri.UnescapeDataString).ToList();
        IEnumerable<(string k, string v)> Pairs() => (EncodedQuery ?? "").Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2)).Select(a => (Decode(a[0]), a.Length > 1 ? Decode(a[1].Replace('+', ' ')) : ""));
        public string GetQueryParameter(string key) => Pairs().Where(p => p.k == key).Select(p => p.v).FirstOrDefault();
        public override string ToString() => s;
        public override bool Equals(object o) => o is Uri x && x.s == s;
        public override int GetHashCode() => s.GetHashCode();

        public class Builder : Java.Lang.Object
        {
            string scheme, authority, path = "", fragment;
            readonly List<string> query = new List<string>();
            public Builder() { }
            internal Builder(string s)
            {
                if (!System.Uri.TryCreate(s, UriKind.Absolute, out var u)) { path = s; return; }
                scheme = u.Scheme; authority = u.Authority; path = u.AbsolutePath;
                if (u.Query.Length > 1) query.AddRange(u.Query.Substring(1).Split('&'));
                if (u.Fragment.Length > 1) fragment = u.Fragment.Substring(1);
            }
            public Builder Scheme(string v) { scheme = v; return this; }
            public Builder Authority(string v) { authority = v; return this; }
            public Builder Path(string v) { path = v; return this; }
            public Builder EncodedPath(string v) { path = v; return this; }
            public Builder Fragment(string v) { fragment = v; return this; }
            public Uri Build() => Parse((scheme != null ? scheme + "://" : "") + authority + path + (query.Count > 0 ? "?" + string.Join("&", query) : "") + (fragment != null ? "#" + fragment : ""));
        }
    }

    public class Network : Java.Lang.Object { }


    public class NetworkCapabilities : Java.Lang.Object
    {
        public int LinkDownstreamBandwidthKbps { get; set; }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; }
    }


    public class ConnectivityManager : Java.Lang.Object
    {
        public static Network Current { get; set; }
        public static NetworkCapabilities CurrentCapabilities { get; set; }
        public Network ActiveNetwork => Current;
        public NetworkCapabilities GetNetworkCapabilities(Network network) => network != null && network == Current ? CurrentCapabilities : null;
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeMaskAction = 255, ImeFlagNoExtractUi = 268435456 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }

    public class EditorInfo : Java.Lang.Object
    {
        public ImeAction ImeOptions { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
    }

    public interface IInputConnection : IJavaObject
    {
        bool SendKeyEvent(KeyEvent e);
        bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition);
        bool DeleteSurroundingText(int beforeLength, int afterLength);
    }

    public class InputConnectionWrapper : Java.Lang.Object, IInputConnection
    {
        IInputConnection target;
        public InputConnectionWrapper(IInputConnection target, bool mutable) { this.target = target; }
        public void SetTarget(IInputConnection target) => this.target = target;
        public virtual bool SendKeyEvent(KeyEvent e) => target?.SendKeyEvent(e) ?? false;
        public virtual bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition) => target?.CommitText(text, newCursorPosition) ?? false;
        public virtual bool DeleteSurroundingText(int beforeLength, int afterLength) => target?.DeleteSurroundingText(beforeLength, afterLength) ?? false;
    }

    public class InputMethodManager : Java.Lang.Object
    {
        public static bool KeyboardShown { get; private set; }
        public bool IsActive => KeyboardShown;
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { var was = KeyboardShown; KeyboardShown = false; return was; }
        public bool ShowSoftInput(View view, ShowFlags flags) { KeyboardShown = view != null; return KeyboardShown; }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => KeyboardShown = !KeyboardShown;
    }
}

namespace Android.Views.Accessibility
{
    public enum Action { Focus = 1, ClearFocus = 2, Select = 4, ClearSelection = 8, Click = 16, LongClick = 32, AccessibilityFocus = 64, ClearAccessibilityFocus = 128, ScrollForward = 4096, ScrollBackward = 8192 }

    public class AccessibilityNodeInfo : Java.Lang.Object
    {
        public string ClassName { get; set; }
        public string ContentDescription { get; set; }
        public string Text { get; set; }
        public string ViewIdResourceName { get; set; }
        public bool Clickable { get; set; }
        public bool Heading { get; set; }
        public bool Enabled { get; set; } = true;
        public void SetViewIdResourceName(string name) => ViewIdResourceName = name;
        public void AddAction(Action action) { }
    }


    public class AccessibilityManager : Java.Lang.Object
    {
        public static bool TouchExploration { get; set; }
        public static AccessibilityManager FromContext(Context context) => new AccessibilityManager();
        public bool IsEnabled => TouchExploration;
        public bool IsTouchExplorationEnabled => TouchExploration;
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH", ExtraResults = "android.speech.extra.RESULTS",
            ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL", LanguageModelFreeForm = "free_form", ExtraPrompt = "android.speech.extra.PROMPT",
            ExtraMaxResults = "android.speech.extra.MAX_RESULTS", ExtraLanguage = "android.speech.extra.LANGUAGE";
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS", ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS",
            ExtraAppPackage = "android.provider.extra.APP_PACKAGE", ActionSettings = "android.settings.SETTINGS";
    }
}

namespace Android.Provider
{
    public static class ContactsContract
    {
        public static class Contacts { }
    }
}

namespace Android.Text.Format
{
    public static class DateUtils { }
}

namespace Android.App.Roles
{
    public class RoleManager : Java.Lang.Object { }
}

namespace Android.Views.ContentCaptures
{
    public class ContentCaptureManager : Java.Lang.Object
    {
        public bool ContentCaptureEnabled { get; set; } = true;
    }
}

namespace Android.Media.Session
{
    public class MediaSession : Java.Lang.Object { }
}

namespace Android.Nfc
{
    public class NfcAdapter : Java.Lang.Object { }
}

namespace Android.Annotation
{
    public class TargetApiAttribute : Attribute { }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public static void DistanceBetween(double lat1, double lon1, double lat2, double lon2, float[] results)
        {
            double R = 6371008.8, p1 = lat1 * Math.PI / 180, p2 = lat2 * Math.PI / 180, dp = p2 - p1, dl = (lon2 - lon1) * Math.PI / 180;
            double a = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
            results[0] = (float)(R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }
    }

    public class Address : Java.Lang.Object
    {
        public Address(Java.Util.Locale locale) { Locale = locale; }
        public Java.Util.Locale Locale { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Locality { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public List<string> Lines { get; } = new List<string>();
    }

    public class Geocoder : Java.Lang.Object
    {
        public static readonly List<Address> Known = new List<Address>();
        public Geocoder(Context context) { }
        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) =>
            Task.FromResult<IList<Address>>(Known.OrderBy(a => Math.Abs(a.Latitude - latitude) + Math.Abs(a.Longitude - longitude)).Take(maxResults).ToList());
        // A name is found by its place (the part before a comma: a line of the address, its town, or a postcode, by its district before the space).
        public Task<IList<Address>> GetFromLocationNameAsync(string locationName, int maxResults)
        {
            var place = (locationName ?? "").Split(',')[0].Trim();
            bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
            return Task.FromResult<IList<Address>>(Known.Where(a => place.Length > 0 && (a.Lines.Any(l => l.IndexOf(locationName, StringComparison.OrdinalIgnoreCase) >= 0)
                || Same(a.Locality, place) || Same(a.PostalCode, place.Split(' ')[0]))).Take(maxResults).ToList());
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => (context ?? Android.App.Application.Context).GetSharedPreferences((context?.PackageName ?? Android.App.Application.PackageNameValue) + "_preferences", FileCreationMode.Private);
    }
}
