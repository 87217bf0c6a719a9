// Stand-in for the smaller AndroidX libraries: Transitions, Preference, Biometric (no sensor here), Browser custom tabs, Navigation, Activity result API, Core SharedElementCallback.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Transitions
{
    public class Transition : Java.Lang.Object
    {
        readonly List<ITransitionListener> _listeners = new List<ITransitionListener>();
        readonly HashSet<int> _excluded = new HashSet<int>();

        public long Duration { get; private set; } = -1;
        public Transition SetDuration(long duration) { Duration = duration; return this; }
        public Transition AddListener(ITransitionListener listener) { _listeners.Add(listener); return this; }
        public Transition RemoveListener(ITransitionListener listener) { _listeners.Remove(listener); return this; }
        public Transition ExcludeChildren(int targetId, bool exclude) { if (exclude) _excluded.Add(targetId); else _excluded.Remove(targetId); return this; }

        internal void Run()
        {
            foreach (var l in _listeners.ToList()) l.OnTransitionStart(this);
            foreach (var l in _listeners.ToList()) l.OnTransitionEnd(this);
        }
    }

    public class TransitionSet : Transition
    {
    }

    public class AutoTransition : TransitionSet
    {
    }

    public class ChangeBounds : Transition
    {
    }

    public interface ITransitionListener : IJavaObject
    {
        void OnTransitionCancel(Transition transition);
        void OnTransitionEnd(Transition transition);
        void OnTransitionPause(Transition transition);
        void OnTransitionResume(Transition transition);
        void OnTransitionStart(Transition transition);
    }

    public class TransitionListenerAdapter : Java.Lang.Object, ITransitionListener
    {
        public virtual void OnTransitionCancel(Transition transition) { }
        public virtual void OnTransitionEnd(Transition transition) { }
        public virtual void OnTransitionPause(Transition transition) { }
        public virtual void OnTransitionResume(Transition transition) { }
        public virtual void OnTransitionStart(Transition transition) { }
    }

    public static class TransitionManager
    {
        public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) => (transition ?? new AutoTransition()).Run();
    }

    public class TransitionInflater : Java.Lang.Object
    {
        TransitionInflater() { }
        public static TransitionInflater From(Context context) => new TransitionInflater();

        public Transition InflateTransition(int resource)
        {
            if (!Resources.TryGetName(resource, out _, out _)) throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            return new TransitionSet();
        }
    }
}

namespace AndroidX.Core.App
{
    public abstract class SharedElementCallback : Java.Lang.Object
    {
        public virtual void OnMapSharedElements(IList<string> names, IDictionary<string, Android.Views.View> sharedElements) { }
    }
}

namespace AndroidX.Preference
{
    public class Preference : Java.Lang.Object
    {
        public Preference(Context context) => Context = context;

        public Context Context { get; }
        public string Key { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }
        public bool Enabled { get; set; } = true;
        internal string DefaultValue;
        public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(Context);
        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;
        public event EventHandler<PreferenceClickEventArgs> PreferenceClick;

        public bool CallChangeListener(Java.Lang.Object newValue)
        {
            var args = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange?.Invoke(this, args);
            return args.Handled;
        }

        public bool PerformClick()
        {
            var args = new PreferenceClickEventArgs(false, this);
            PreferenceClick?.Invoke(this, args);
            return args.Handled;
        }

        public class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue) => (Handled, Preference, NewValue) = (handled, preference, newValue);
            public bool Handled { get; set; }
            public Preference Preference { get; }
            public Java.Lang.Object NewValue { get; }
        }

        public class PreferenceClickEventArgs : EventArgs
        {
            public PreferenceClickEventArgs(bool handled, Preference preference) => (Handled, Preference) = (handled, preference);
            public bool Handled { get; set; }
            public Preference Preference { get; }
        }
    }

    public class PreferenceGroup : Preference
    {
        readonly List<Preference> _children = new List<Preference>();

        public PreferenceGroup(Context context) : base(context) { }

        public int PreferenceCount => _children.Count;
        public Preference GetPreference(int index) => _children[index];
        public bool AddPreference(Preference preference) { _children.Add(preference); return true; }
        public bool RemovePreference(Preference preference) => _children.Remove(preference) || _children.OfType<PreferenceGroup>().Any(g => g.RemovePreference(preference));

        public Preference FindPreference(string key)
        {
            foreach (var p in _children)
            {
                if (p.Key == key) return p;
                if (p is PreferenceGroup g && g.FindPreference(key) is Preference found) return found;
            }
            return null;
        }
    }

    public class PreferenceCategory : PreferenceGroup
    {
        public PreferenceCategory(Context context) : base(context) { }
    }

    public sealed class PreferenceScreen : PreferenceGroup
    {
        public PreferenceScreen(Context context) : base(context) { }
    }

    public class SwitchPreference : Preference
    {
        public SwitchPreference(Context context) : base(context) { }
    }

    public class EditTextPreference : Preference
    {
        public EditTextPreference(Context context) : base(context) { }
    }

    public class ListPreference : Preference
    {
        public ListPreference(Context context) : base(context) { }
        internal string[] Entries, EntryValues;
    }

    public abstract class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        public PreferenceScreen PreferenceScreen { get; set; }
        Android.Widget.LinearLayout _list;

        // The library's list, one row a preference: a category's title, a preference's title and
        // summary, a switch in its stored state. A tap runs the click listener, then the
        // preference's own editor; a change the listener accepts is stored under its key.
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _list = new Android.Widget.LinearLayout(RequireContext()) { Orientation = Android.Widget.Orientation.Vertical, Id = Android.Resource.Id.List };
            Bind();
            return _list;
        }

        void Bind()
        {
            _list.RemoveAllViews();
            if (PreferenceScreen != null) Bind(PreferenceScreen);
        }

        void Bind(PreferenceGroup group)
        {
            for (int i = 0; i < group.PreferenceCount; i++)
            {
                var p = group.GetPreference(i);
                var prefs = p.SharedPreferences;
                Android.Widget.TextView title = p is SwitchPreference
                    ? new Android.Widget.Switch(RequireContext()) { Checked = prefs.GetBoolean(p.Key, p.DefaultValue == "true") }
                    : new Android.Widget.TextView(RequireContext()) { Clickable = !(p is PreferenceGroup) };
                title.Id = Android.Resource.Id.Title;
                title.Text = p.Title;
                if (title.Clickable) title.Click += (s, e) => Tapped(p);
                _list.AddView(title);
                if (!string.IsNullOrEmpty(p.Summary)) _list.AddView(new Android.Widget.TextView(RequireContext()) { Id = Android.Resource.Id.Summary, Text = p.Summary });
                if (p is PreferenceGroup g) Bind(g);
            }
        }

        void Tapped(Preference p)
        {
            if (p.PerformClick()) return;
            var prefs = p.SharedPreferences;
            if (p is SwitchPreference) Change(p, !prefs.GetBoolean(p.Key, p.DefaultValue == "true"));
            else if (p is EditTextPreference)
            {
                var edit = new Android.Widget.EditText(RequireContext()) { Id = Android.Resource.Id.Edit, Text = prefs.GetString(p.Key, p.DefaultValue) };
                new Android.App.AlertDialog.Builder(RequireContext()).SetTitle(p.Title).SetView(edit)
                    .SetPositiveButton("OK", (s, e) => Change(p, edit.Text)).SetNegativeButton("Cancel", null).Show();
            }
            else if (p is ListPreference l)
            {
                Android.App.AlertDialog dialog = null;
                dialog = new Android.App.AlertDialog.Builder(RequireContext()).SetTitle(p.Title)
                    .SetSingleChoiceItems(l.Entries, Array.IndexOf(l.EntryValues, prefs.GetString(p.Key, p.DefaultValue)), (s, e) => { dialog.Dismiss(); Change(p, l.EntryValues[e.Which]); })
                    .SetNegativeButton("Cancel", null).Show();
            }
        }

        void Change(Preference p, Java.Lang.Object value)
        {
            if (!p.CallChangeListener(value)) { Bind(); return; }
            var editor = p.SharedPreferences.Edit();
            if (value is Java.Lang.Boolean b) editor.PutBoolean(p.Key, b.BooleanValue()); else editor.PutString(p.Key, value?.ToString());
            editor.Apply();
            Bind();
        }

        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OnCreatePreferences(savedInstanceState, null);
        }

        public void AddPreferencesFromResource(int preferencesResId)
        {
            if (!Resources.TryGetName(preferencesResId, out _, out var name)) throw new Resources.NotFoundException("Resource ID #0x" + preferencesResId.ToString("x"));
            var file = Resources.FindFile("xml", name) ?? throw new Resources.NotFoundException("xml/" + name);
            PreferenceScreen ??= new PreferenceScreen(RequireContext());
            foreach (var e in XDocument.Load(file).Root.Elements()) PreferenceScreen.AddPreference(Build(e));
        }

        Preference Build(XElement e)
        {
            var local = e.Name.LocalName;
            var p = local.EndsWith("PreferenceCategory") ? new PreferenceCategory(RequireContext()) : local.EndsWith("PreferenceScreen") ? new PreferenceScreen(RequireContext())
                : local.EndsWith("SwitchPreference") ? new SwitchPreference(RequireContext()) : local.EndsWith("EditTextPreference") ? new EditTextPreference(RequireContext())
                : local.EndsWith("ListPreference") ? new ListPreference(RequireContext()) : new Preference(RequireContext());
            string A(string n) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == n)?.Value;
            p.Key = A("key");
            p.Title = Text(A("title"));
            p.Summary = Text(A("summary"));
            p.DefaultValue = A("defaultValue");
            if (p is ListPreference l) (l.Entries, l.EntryValues) = (StringArray(A("entries")), StringArray(A("entryValues")));
            if (p is PreferenceGroup g) foreach (var c in e.Elements()) g.AddPreference(Build(c));
            return p;
        }

        string[] StringArray(string value) => value != null && value.StartsWith("@array/") ? Resources.GetStringArray(Resources.IdOf("array", value.Substring(7))) : System.Array.Empty<string>();

        string Text(string value) => value != null && value.StartsWith("@string/") ? Resources.GetString(Resources.IdOf("string", value.Substring(8))) : value;

        public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);
    }

    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(context);
    }
}

namespace AndroidX.Biometric
{
    public class BiometricManager : Java.Lang.Object
    {
        public const int BiometricSuccess = 0, BiometricErrorHwUnavailable = 1, BiometricErrorNoneEnrolled = 11, BiometricErrorNoHardware = 12;
        BiometricManager() { }
        public static BiometricManager From(Context context) => new BiometricManager();
        public int CanAuthenticate(int authenticators) => BiometricErrorNoHardware;

        public static class Authenticators
        {
            public const int BiometricStrong = 15, BiometricWeak = 255, DeviceCredential = 32768;
        }
    }

    public class BiometricPrompt : Java.Lang.Object
    {
        public const int ErrorHwNotPresent = 12;
        readonly AuthenticationCallback _callback;

        public BiometricPrompt(AndroidX.Fragment.App.Fragment fragment, AuthenticationCallback callback) => _callback = callback;
        public BiometricPrompt(AndroidX.Fragment.App.FragmentActivity activity, AuthenticationCallback callback) => _callback = callback;

        public void Authenticate(PromptInfo info) => _callback.OnAuthenticationError(ErrorHwNotPresent, new Java.Lang.String("No biometric hardware"));

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }

        public class AuthenticationResult : Java.Lang.Object
        {
        }

        public class PromptInfo : Java.Lang.Object
        {
            public string Title { get; private set; }
            public string Subtitle { get; private set; }
            public string Description { get; private set; }
            public string NegativeButtonText { get; private set; }

            public class Builder : Java.Lang.Object
            {
                readonly PromptInfo _info = new PromptInfo();
                public Builder SetTitle(string title) { _info.Title = title; return this; }
                public Builder SetSubtitle(string subtitle) { _info.Subtitle = subtitle; return this; }
                public Builder SetDescription(string description) { _info.Description = description; return this; }
                public Builder SetNegativeButtonText(string text) { _info.NegativeButtonText = text; return this; }
                public PromptInfo Build() => _info;
            }
        }
    }
}

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsClient : Java.Lang.Object
    {
        public static string GetPackageName(Context context, IList<string> packages, bool ignoreDefault) => null;
    }

    public class CustomTabsIntent : Java.Lang.Object
    {
        public Intent Intent { get; } = new Intent(Intent.ActionView);

        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            Intent.SetData(url);
            context.StartActivity(Intent);
        }

        public class Builder : Java.Lang.Object
        {
            readonly CustomTabsIntent _intent = new CustomTabsIntent();
            public Builder SetInstantAppsEnabled(bool enabled) { _intent.Intent.PutExtra("android.support.customtabs.extra.EXTRA_ENABLE_INSTANT_APPS", enabled); return this; }
            public CustomTabsIntent Build() => _intent;
        }
    }

    public class CustomTabsActivityManager : Java.Lang.Object
    {
        readonly Android.App.Activity _activity;
        public CustomTabsActivityManager(Android.App.Activity activity) => _activity = activity;
        public bool Warmup(long flags) => false;
        public void LaunchUrl(string url, CustomTabsIntent customTabsIntent = null) => (customTabsIntent ?? new CustomTabsIntent.Builder().Build()).LaunchUrl(_activity, Android.Net.Uri.Parse(url));
    }
}

namespace AndroidX.Navigation
{
    public class NavController : Java.Lang.Object
    {
    }
}

namespace AndroidX.Navigation.Fragment
{
    public class NavHostFragment : AndroidX.Fragment.App.Fragment
    {
        public AndroidX.Navigation.NavController NavController { get; } = new AndroidX.Navigation.NavController();
    }
}

namespace AndroidX.Navigation.UI
{
    public static class NavigationUI
    {
    }
}

namespace AndroidX.Activity.Result
{
    public interface IActivityResultCallback : IJavaObject
    {
        void OnActivityResult(Java.Lang.Object result);
    }

    public class ActivityResult : Java.Lang.Object
    {
        public ActivityResult(int resultCode, Intent data) => (ResultCode, Data) = (resultCode, data);
        public int ResultCode { get; }
        public Intent Data { get; }
    }

    public abstract class ActivityResultLauncher : Java.Lang.Object
    {
        public abstract void Launch(Java.Lang.Object input);
    }
}

namespace AndroidX.Activity.Result.Contract
{
    public abstract class ActivityResultContract : Java.Lang.Object
    {
    }

    public static class ActivityResultContracts
    {
        public sealed class StartActivityForResult : ActivityResultContract
        {
        }
    }
}
