// Stand-in for Mono.Android's Android.Content: Context (resources, services, preferences kept in the data directory, activity start), Intent, preferences, dialog interfaces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2 }

    [Flags]
    public enum ActivityFlags { NewTask = 268435456, ClearTop = 67108864, ClearTask = 32768, SingleTop = 536870912, NoHistory = 1073741824, NoAnimation = 65536, ReorderToFront = 131072, GrantReadUriPermission = 1, FromBackground = 4, ExcludeFromRecents = 8388608, LaunchAdjacent = 4096 }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method", LayoutInflaterService = "layout_inflater", WindowService = "window",
            TelephonyService = "phone", NotificationService = "notification", DownloadService = "download", ConnectivityService = "connectivity",
            ClipboardService = "clipboard", AlarmService = "alarm", VibratorService = "vibrator", LocationService = "location",
            ActivityService = "activity", AudioService = "audio", ContentCaptureService = "content_capture", AccessibilityService = "accessibility";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        static readonly Dictionary<string, ISharedPreferences> preferences = new Dictionary<string, ISharedPreferences>();
        public static string DataDirectory = Path.Combine(Path.GetTempPath(), "android-data");

        public virtual Resources Resources => Resources.System;
        public virtual Resources.Theme Theme => Resources.NewTheme();
        public virtual string PackageName => Application.PackageNameValue;
        public virtual PackageManager PackageManager => new PackageManager();
        public virtual Context ApplicationContext => (Context)Application.Current ?? this;
        public virtual AssetManager Assets => new AssetManager();
        public virtual Java.IO.File FilesDir => Dir("files");
        Java.IO.File Dir(string name) { var d = Path.Combine(DataDirectory, name); Directory.CreateDirectory(d); return new Java.IO.File(d); }

        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => new ConfigurationContext(this, new Resources(overrideConfiguration));
        sealed class ConfigurationContext : ContextWrapper
        {
            readonly Resources resources;
            public ConfigurationContext(Context b, Resources r) : base(b) { resources = r; }
            public override Resources Resources => resources;
        }
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] args) => Resources.GetString(resId, args);
        public Java.Lang.ICharSequence GetText(int resId) => new Java.Lang.String(GetString(resId));
        public int GetColor(int id) => Resources.GetColor(id, null);
        public Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id, null);
        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(null, attrs);

        public virtual Java.Lang.Object GetSystemService(string name) =>
            name == LayoutInflaterService ? LayoutInflater.From(this) :
            name == WindowService ? new WindowManagerImpl() :
            name == InputMethodService ? new Views.InputMethods.InputMethodManager() :
            name == DownloadService ? new DownloadManager() :
            name == NotificationService ? new NotificationManager() :
            name == AlarmService ? new AlarmManager() :
            name == ConnectivityService ? new Android.Net.ConnectivityManager() :
            name == VibratorService ? new Vibrator() :
            Services.TryGetValue(name, out var f) ? f(this) : null;
        public static readonly Dictionary<string, Func<Context, Java.Lang.Object>> Services = new Dictionary<string, Func<Context, Java.Lang.Object>>();

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name ?? "", out var p))
                    preferences[name ?? ""] = p = new SharedPreferences(Path.Combine(DataDirectory, "shared_prefs", (name ?? "") + ".xml"));
                return p;
            }
        }

        public static event Action<Context, Intent> ActivityStarting;
        public virtual void StartActivity(Intent intent) => ActivityStarting?.Invoke(this, intent);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        static readonly List<(BroadcastReceiver, IntentFilter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
        public virtual void SendBroadcast(Intent intent)
        {
            (BroadcastReceiver r, IntentFilter f)[] rs;
            lock (receivers) rs = receivers.ToArray();
            foreach (var (r, f) in rs) if (f.Actions.Contains(intent.Action)) new Handler(Looper.MainLooper).Post(() => r.OnReceive(this, intent));
        }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add((receiver, filter)); return null; }
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ActivityFlags flags) => RegisterReceiver(receiver, filter);
        public Permission CheckSelfPermission(string permission) => PackageManager.CheckPermission(permission, PackageName);
        public virtual Java.IO.File GetFileStreamPath(string name) => new Java.IO.File(Path.Combine(FilesDir.AbsolutePath, name));
        public virtual Stream OpenFileOutput(string name, FileCreationMode mode) => new FileStream(GetFileStreamPath(name).AbsolutePath, mode == FileCreationMode.Append ? FileMode.Append : FileMode.Create);
        public virtual Stream OpenFileInput(string name) => File.OpenRead(GetFileStreamPath(name).AbsolutePath);
    }

    public class ContextWrapper : Context
    {
        Context baseContext;
        public ContextWrapper() { }
        public ContextWrapper(Context @base) { baseContext = @base; }
        public ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Context BaseContext => baseContext;
        protected virtual void AttachBaseContext(Context @base) => baseContext = @base;
        public override Resources Resources => baseContext?.Resources ?? base.Resources;
        public override Java.Lang.Object GetSystemService(string name) => baseContext != null ? baseContext.GetSystemService(name) : base.GetSystemService(name);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionDial = "android.intent.action.DIAL", ActionSend = "android.intent.action.SEND",
            ActionSendto = "android.intent.action.SENDTO", ActionPick = "android.intent.action.PICK", ActionGetContent = "android.intent.action.GET_CONTENT",
            ActionMain = "android.intent.action.MAIN", ActionCall = "android.intent.action.CALL",
            CategoryDefault = "android.intent.category.DEFAULT", CategoryBrowsable = "android.intent.category.BROWSABLE", CategoryLauncher = "android.intent.category.LAUNCHER",
            CategoryOpenable = "android.intent.category.OPENABLE",
            ExtraText = "android.intent.extra.TEXT", ExtraSubject = "android.intent.extra.SUBJECT", ExtraHtmlText = "android.intent.extra.HTML_TEXT",
            ExtraMimeTypes = "android.intent.extra.MIME_TYPES", ExtraEmail = "android.intent.extra.EMAIL";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = new ComponentName(context, type); }
        public Intent(Intent o) { Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; foreach (var c in o.Categories) Categories.Add(c); if (o.Extras != null) Extras = new Bundle(o.Extras); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public string Package { get; set; }
        public ICollection<string> Categories { get; } = new HashSet<string>();
        public Bundle Extras { get; private set; }
        Bundle E => Extras ??= new Bundle();

        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public void RemoveFlags(ActivityFlags flags) => Flags &= ~flags;
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent PutExtras(Bundle extras) { E.PutAll(extras); return this; }
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { E.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { E.PutParcelable(name, value); return this; }
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public bool GetBooleanExtra(string name, bool def) => Extras == null ? def : Extras.GetBoolean(name, def);
        public IList<string> GetStringArrayListExtra(string name) => Extras?.GetStringArrayList(name);
        public ComponentName ResolveActivity(PackageManager pm) => Component;
        public static Intent CreateChooser(Intent target, string title) { var c = new Intent("android.intent.action.CHOOSER").PutExtra("android.intent.extra.TITLE", title); c.Extras.Put("android.intent.extra.INTENT", target); return c; }
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string package, string className) { PackageName = package; ClassName = className; }
        public ComponentName(Context context, Type type) : this(context?.PackageName, type.FullName) { Type = type; }
        public string PackageName { get; }
        public string ClassName { get; }
        public Type Type { get; }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public List<string> Actions { get; } = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }


    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string[] DataSchemes { get; set; }
        public string[] DataHosts { get; set; }
        public string[] DataPaths { get; set; }
        public bool AutoVerify { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
    }


    public class ClipData : Java.Lang.Object { }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }


    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
    }

    // Kept in the data directory as Android keeps them (shared_prefs/NAME.xml), so they outlive the process.
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string file;
        public SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                string v = (string)e.Attribute("value");
                values[(string)e.Attribute("name")] = e.Name.LocalName switch
                {
                    "boolean" => bool.Parse(v), "int" => int.Parse(v, CultureInfo.InvariantCulture), "long" => long.Parse(v, CultureInfo.InvariantCulture),
                    "float" => float.Parse(v, CultureInfo.InvariantCulture), "set" => e.Elements().Select(x => x.Value).ToList(), _ => e.Value,
                };
            }
        }
        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XDocument(new XElement("map", values.Select(kv => kv.Value switch
            {
                string t => new XElement("string", new XAttribute("name", kv.Key), t),
                ICollection<string> set => new XElement("set", new XAttribute("name", kv.Key), set.Select(x => new XElement("string", x))),
                _ => new XElement(kv.Value is bool ? "boolean" : kv.Value is int ? "int" : kv.Value is long ? "long" : "float", new XAttribute("name", kv.Key),
                    new XAttribute("value", Convert.ToString(kv.Value, CultureInfo.InvariantCulture).ToLowerInvariant())),
            }))).Save(file);
        }
        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        T Get<T>(string key, T def) { lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Get(key, defValues);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences owner) { this.owner = owner; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values == null ? null : new List<string>(values));
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public void Apply() => Commit();
            public bool Commit()
            {
                lock (owner.values)
                {
                    if (clear) owner.values.Clear();
                    foreach (var kv in changes)
                        if (kv.Value == null) owner.values.Remove(kv.Key); else owner.values[kv.Key] = kv.Value;
                    owner.Save();
                }
                return true;
            }
        }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }


    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnKeyListener : IJavaObject
    {
        bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }


}
