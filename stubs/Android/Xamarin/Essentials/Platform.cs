// Stand-in for Xamarin.Essentials' Android-only Platform class: tracks the current activity through the application's lifecycle callbacks.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public enum ActivityState { Created, Resumed, Paused, Destroyed, SaveInstanceState, Started, Stopped }

    public class ActivityStateChangedEventArgs : EventArgs
    {
        internal ActivityStateChangedEventArgs(Activity activity, ActivityState state) { Activity = activity; State = state; }
        public ActivityState State { get; }
        public Activity Activity { get; }
    }

    public static class Platform
    {
        static WeakReference<Activity> current;
        static Tracker tracker;
        public static event EventHandler<ActivityStateChangedEventArgs> ActivityStateChanged;
        public static Context AppContext => Application.Context;
        public static Activity CurrentActivity => current != null && current.TryGetTarget(out var a) ? a : null;

        public static void Init(Application application)
        {
            if (tracker != null) return;
            tracker = new Tracker();
            application.RegisterActivityLifecycleCallbacks(tracker);
        }

        public static void Init(Activity activity, Bundle bundle)
        {
            Init(activity.Application ?? Application.Current ?? new Application());
            current = new WeakReference<Activity>(activity);
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public static void OnResume() { }
        public static void OnResume(Activity activity = null) { if (activity != null) current = new WeakReference<Activity>(activity); }
        public static bool OnNewIntent(Intent intent) => false;
        public static void BeginInvokeOnMainThread(Action action) => new Handler(Looper.MainLooper).Post(action);

        sealed class Tracker : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            static void Raise(Activity a, ActivityState s) => ActivityStateChanged?.Invoke(null, new ActivityStateChangedEventArgs(a, s));
            public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { current = new WeakReference<Activity>(activity); Raise(activity, ActivityState.Created); }
            public void OnActivityStarted(Activity activity) => Raise(activity, ActivityState.Started);
            public void OnActivityResumed(Activity activity) { current = new WeakReference<Activity>(activity); Raise(activity, ActivityState.Resumed); }
            public void OnActivityPaused(Activity activity) => Raise(activity, ActivityState.Paused);
            public void OnActivityStopped(Activity activity) => Raise(activity, ActivityState.Stopped);
            public void OnActivitySaveInstanceState(Activity activity, Bundle outState) => Raise(activity, ActivityState.SaveInstanceState);
            public void OnActivityDestroyed(Activity activity) { if (CurrentActivity == activity) current = null; Raise(activity, ActivityState.Destroyed); }
        }
    }
}
