// Stand-in for Mono.Android's Android.App.Activity and Application: lifecycle the host drives (Perform*), content view, window, results, permissions.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }
    public enum PopBackStackFlags { Inclusive = 1 }

    public class Application : ContextWrapper
    {
        static string packageName;
        public static string PackageNameValue { get => packageName ??= PackageManager.Manifest("package") ?? "com.stand_in.app"; set => packageName = value; }
        static Application current;
        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();
        public Application() { current ??= this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { current ??= this; }
        public static Application Current { get => current; set => current = value; }
        public static Context Context => (Context)current ?? Fallback.Instance;
        public override string PackageName => PackageNameValue;
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (callbacks) callbacks.Add(callback); }
        internal void Dispatch(Action<IActivityLifecycleCallbacks> a) { IActivityLifecycleCallbacks[] cs; lock (callbacks) cs = callbacks.ToArray(); foreach (var c in cs) a(c); }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
        sealed class Fallback : ContextWrapper { public static readonly Fallback Instance = new Fallback(); public override string PackageName => PackageNameValue; }
    }


    public class Activity : ContextThemeWrapper
    {
        Window window;
        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public int TaskId { get; }
        public Application Application => Application.Current;
        public override Context ApplicationContext => (Context)Application.Current ?? this;
        public Window Window => window ??= new Window(this);
        public IWindowManager WindowManager => Window.WindowManager;
        public View CurrentFocus => Window.CurrentFocus;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public Activity Parent => null;
        public Result ResultCode { get; private set; } = Result.Canceled;
        public Intent ResultData { get; private set; }
        public string Title { get => TitleFormatted?.ToString(); set => TitleFormatted = value == null ? null : new Java.Lang.String(value); }
        public Java.Lang.ICharSequence TitleFormatted { get; set; }
        public ActionBar ActionBar => null;
        public Lifecycle State { get; private set; }
        public enum Lifecycle { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

        public static event Action<Activity, Result, Intent> Finished;
        public static event Action<Activity, Intent, int> ActivityForResult;
        public static event Action<Activity, string[], int> PermissionsRequested;

        public virtual void SetContentView(int layoutResID)
        {
            var content = (ViewGroup)Window.FindViewById(Android.Resource.Id.Content);
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, content, true);
            OnContentChanged();
        }
        public virtual void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            var content = (ViewGroup)Window.FindViewById(Android.Resource.Id.Content);
            content.RemoveAllViews();
            content.AddView(view, @params);
            OnContentChanged();
        }
        public virtual void OnContentChanged() { }
        public virtual View FindViewById(int id) => Window.FindViewById(id);
        public virtual T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public override void SetTheme(int resid) => base.SetTheme(resid);
        public void RunOnUiThread(Action action) { if (Looper.MainLooper.IsCurrentThread) action(); else new Handler(Looper.MainLooper).Post(action); }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        protected virtual void OnUserLeaveHint() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnUserInteraction() { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;
        public virtual bool DispatchKeyEvent(KeyEvent e) => e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        public virtual bool DispatchTouchEvent(MotionEvent ev) { OnUserInteraction(); return Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev); }
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public void PerformCreate(Bundle savedInstanceState)
        {
            if (Application.Current != null && (object)Application.Current != this && BaseContext == null) AttachBaseContext(Application.Current);
            OnCreate(savedInstanceState); State = Lifecycle.Created;
            Application.Current?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
            if (savedInstanceState != null) OnRestoreInstanceState(savedInstanceState);
            OnPostCreate(savedInstanceState);
        }
        public void PerformStart() { OnStart(); State = Lifecycle.Started; Application.Current?.Dispatch(c => c.OnActivityStarted(this)); }
        public void PerformRestart() { OnRestart(); PerformStart(); }
        public void PerformResume() { OnResume(); State = Lifecycle.Resumed; Application.Current?.Dispatch(c => c.OnActivityResumed(this)); OnPostResume(); }
        public void PerformPause() { OnPause(); State = Lifecycle.Paused; Application.Current?.Dispatch(c => c.OnActivityPaused(this)); }
        public void PerformStop() { OnStop(); State = Lifecycle.Stopped; Application.Current?.Dispatch(c => c.OnActivityStopped(this)); }
        public Bundle PerformSaveInstanceState() { var b = new Bundle(); OnSaveInstanceState(b); Application.Current?.Dispatch(c => c.OnActivitySaveInstanceState(this, b)); return b; }
        public void PerformDestroy() { OnDestroy(); State = Lifecycle.Destroyed; IsDestroyed = true; Window.DecorView.DispatchAttached(false); Application.Current?.Dispatch(c => c.OnActivityDestroyed(this)); }
        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual void Finish() { if (IsFinishing) return; IsFinishing = true; Finished?.Invoke(this, ResultCode, ResultData); }
        public virtual void Recreate() { }
        public void SetResult(Result resultCode) => ResultCode = resultCode;
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
                public virtual void StartActivityForResult(Intent intent, int requestCode) { ActivityForResult?.Invoke(this, intent, requestCode); StartActivity(intent); }
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            PermissionsRequested?.Invoke(this, permissions, requestCode);
            var results = Array.ConvertAll(permissions, p => CheckSelfPermission(p));
            new Handler(Looper.MainLooper).Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public override Java.Lang.Object GetSystemService(string name) => name == WindowService ? (Java.Lang.Object)WindowManager : base.GetSystemService(name);
    }

    public class ActionBar : Java.Lang.Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public bool ExcludeFromRecents { get; set; }
        public bool HardwareAccelerated { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public Type ParentActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }




}

