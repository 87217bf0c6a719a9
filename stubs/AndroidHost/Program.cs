// Stands in for the Android OS: installs and starts the app (its [Application] class and MainLauncher
// activity), runs the main looper, keeps the activity back stack and drives lifecycles, grants
// permissions, prints intents meant for other apps, and takes a user's commands one a line on stdin.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Activity = Android.App.Activity;

namespace AndroidHost
{
    static class Program
    {
        const string AppAssembly = "Next.Droid";
        internal static string api;
        static Assembly app;

        static int Main(string[] args)
        {
            var notificationsOff = false;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--api") api = args[++i];
                else if (args[i] == "--data") Context.DataDirectory = Path.GetFullPath(args[++i]);
                else if (args[i] == "--notifications") notificationsOff = args[++i] == "off";
                else if (args[i] == "--locale") { var l = args[++i].Split('-', '_'); Java.Util.Locale.Default = new Java.Util.Locale(l[0], l.Length > 1 ? l[1] : ""); }
            Directory.CreateDirectory(Context.DataDirectory);
            // The user has the app's notifications on, unless `--notifications off` (not allowed yet: asking grants them).
            if (!notificationsOff) PackageManager.GrantedPermissions.Add(Android.Manifest.Permission.PostNotifications);
            Android.Content.Res.Resources.SearchPaths.Add(Path.Combine(AppContext.BaseDirectory, "Libraries", "AlmeTix.Android", "Resources"));
            SynchronizationContext.SetSynchronizationContext(new LooperContext());
            _ = Xamarin.Essentials.MainThread.IsMainThread; // this thread is the app's main thread
            HttpWatch.Start();
            new Thread(Drive) { IsBackground = true, Name = "input" }.Start();
            try { Looper.Loop(); }
            catch (Exception e)
            {
                Console.Out.Flush();
                Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
                System.Environment.Exit(1);
            }
            return 0;
        }

        // The user: waits for the app to settle after each step, then shows the screen.
        static void Drive()
        {
            while (Looper.MainLooper.Thread == null) Thread.Sleep(5);
            if (api == null) api = ApiServer.Server.StartLocalAsync().GetAwaiter().GetResult().Url;
            Device.KnowPlaces();
            Ui(Start);
            Settle(300, 15000);
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                int quiet = 300, bound = 15000;
                var sp = line.IndexOf(' ');
                string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                switch (cmd)
                {
                    case "quit": Exit(0); break;
                    case "screen": break;
                    case "wait": quiet = 2500; bound = 60000; break;
                    case "tap": Ui(() => Screen.Tap(arg)); break;
                    case "press": Ui(() => Screen.Press(arg)); break;
                    case "type":
                        // A name of several words (a field's placeholder) is given in quotes.
                        var q = arg.StartsWith("\"") ? arg.IndexOf('"', 1) : -1;
                        var s = q > 0 ? q + 1 : arg.IndexOf(' ');
                        Ui(() => Screen.Type(s < 0 ? arg : arg.Substring(0, s).Trim('"'), s < 0 || s >= arg.Length ? "" : arg.Substring(s + 1)));
                        break;
                    case "enter": Ui(() => Screen.Enter(arg)); break;
                    case "scroll": Ui(() => Screen.Scroll(arg)); break;
                    case "back": Ui(Screen.Back); break;
                    case "swipe": Ui(() => Screen.Swipe(arg)); break;
                    case "locate": Ui(() => Device.Locate(arg)); break;
                    case "push": Ui(() => Device.Push(arg)); break;
                    case "scan": Ui(() => Device.Scan(arg)); break;
                    case "photo": Ui(() => Device.Photo(arg)); break;
                    case "open": Ui(() => Launch(new Intent(Intent.ActionView, Android.Net.Uri.Parse(arg)).AddCategory(Intent.CategoryBrowsable).AddFlags(ActivityFlags.NewTask), true)); break;
                    default: Console.WriteLine("! unknown command: " + cmd + " (tap, press, type, enter, back, scroll, swipe, open, locate, push, scan, photo, wait, screen, quit)"); continue;
                }
                Settle(quiet, bound);
            }
            Exit(0);
        }

        // Once idle: a frame is laid out, what it sets off runs, and the screen is printed.
        static void Settle(int quiet, int bound)
        {
            Idle(quiet, bound);
            Ui(Screen.Layout);
            Idle(100, 2000);
            Ui(Screen.Print);
        }

        static void Exit(int code) { Console.Out.Flush(); System.Environment.Exit(code); }

        // Runs on the main looper and waits for it; a command that cannot be done is printed, anything else the app throws crashes it.
        static void Ui(Action a)
        {
            using var done = new ManualResetEventSlim();
            new Handler(Looper.MainLooper).Post(() => { try { a(); } catch (HostError e) { Console.WriteLine("! " + e.Message); } finally { done.Set(); } });
            done.Wait();
        }

        // Idle: nothing queued or due on the looper, no request of the app's in flight, no thread-pool work queued or running, for `quiet` ms on end.
        static void Idle(int quiet, int bound)
        {
            var all = Stopwatch.StartNew();
            var still = Stopwatch.StartNew();
            while (all.ElapsedMilliseconds < bound)
            {
                ThreadPool.GetAvailableThreads(out var available, out _);
                ThreadPool.GetMaxThreads(out var max, out _);
                if (Looper.MainLooper.Pending > 0 || Looper.MainLooper.Delayed > 0 || HttpWatch.InFlight > 0 || ThreadPool.PendingWorkItemCount > 0 || available < max) still.Restart();
                else if (still.ElapsedMilliseconds >= quiet) return;
                Thread.Sleep(10);
            }
            if (bound >= 5000) Console.Error.WriteLine($"[host] not idle after {bound / 1000} s ({HttpWatch.InFlight} requests in flight, {Looper.MainLooper.Delayed} delayed posts)");
        }

        // ---- the package manager and the activity manager ----

        sealed class Record
        {
            public Activity Activity;
            public Activity Caller;
            public int RequestCode = -1;
            public bool NoHistory;
        }

        static readonly List<Record> stack = new List<Record>();
        static readonly Dictionary<Intent, (Activity Caller, int Code)> forResult = new Dictionary<Intent, (Activity, int)>();
        public static Activity Top => stack.LastOrDefault()?.Activity;

        static void Start()
        {
            app = Assembly.Load(AppAssembly);
            var appType = app.GetTypes().First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var application = (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            Application.Current = application;
            var baseApiUrl = api.TrimEnd('/');
            if (!baseApiUrl.EndsWith("/api")) baseApiUrl += "/api"; // the form the app's endpoint list and its default use
            // The CMS's content and resource addresses ("content|resource", the Settings screen's CMS API) are this server's /cms;
            // the other services' settings (each defaults to its endpoint list's first entry) are this server too, at their lists' paths.
            var root = baseApiUrl.Substring(0, baseApiUrl.Length - "/api".Length);
            var settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(application).Edit().PutString("pref_baseapiurl", baseApiUrl)
                .PutString("pref_cmsbaseapiurl", root + "/cms|" + root + "/cms/resource");
            foreach (var (key, path) in new[] { ("pref_epmbaseapiurl", "/epm"), ("pref_sizingguidebaseapiurl", "/sizingguide"), ("pref_stockservicebaseapiurl", "/stock"),
                ("pref_zendeskbaseapiurl", "/zendesk"), ("pref_realtimeingressbaseapiurl", "/realtime/ingress"), ("pref_realtimepersonalisationbaseapiurl", "/realtime/personalisation") })
                settings.PutString(key, root + path);
            settings.Commit();
            Console.Error.WriteLine("[host] data " + Context.DataDirectory + ", api " + baseApiUrl);

            var ui = new Handler(Looper.MainLooper);
            Context.ActivityStarting += (context, intent) => ui.Post(() => Launch(intent, false));
            Activity.ActivityForResult += (caller, intent, code) => { lock (forResult) forResult[intent] = (caller, code); };
            Activity.Finished += (activity, code, data) => ui.Post(() => Finish(activity, code, data));
            Activity.PermissionsRequested += (activity, permissions, code) =>
            {
                lock (PackageManager.GrantedPermissions) PackageManager.GrantedPermissions.UnionWith(permissions);
                Console.WriteLine("[permission] granted " + string.Join(", ", permissions));
            };
            Screen.Watch();

            application.OnCreate();
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var li = new Intent(application, launcher) { Action = Intent.ActionMain }.AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
            Launch(li, false);
        }

        static Type Resolve(Intent intent, bool fromUser)
        {
            if (intent.Component != null) return intent.Component.Type ?? app.GetType(intent.Component.ClassName);
            if (intent.Action != Intent.ActionView || intent.Data == null) return null;
            var uri = intent.Data;
            foreach (var t in app.GetTypes())
                foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>())
                    if (f.Actions.Contains(Intent.ActionView) && Has(f.DataScheme, f.DataSchemes, uri.Scheme) && (f.DataHost == null && f.DataHosts == null || Has(f.DataHost, f.DataHosts, uri.Host))
                        && (f.DataPaths == null || f.DataPaths.Contains(uri.Path)))
                        return t;
            // A link no filter of the app takes: from the user it still opens the app, at its launcher.
            return fromUser ? app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true) : null;
        }

        static bool Has(string one, string[] many, string value) =>
            value != null && (string.Equals(one, value, StringComparison.OrdinalIgnoreCase) || many != null && many.Contains(value, StringComparer.OrdinalIgnoreCase));

        internal static void Launch(Intent intent, bool fromUser)
        {
            (Activity Caller, int Code) result = (null, -1);
            lock (forResult) if (forResult.Remove(intent, out var r)) result = r;
            var type = Resolve(intent, fromUser);
            if (type == null)
            {
                Console.WriteLine("[intent] " + Screen.Describe(intent) + " -> another app, not opened");
                return;
            }
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            var flags = intent.Flags;
            var top = stack.LastOrDefault();
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (var rec in stack.ToList()) Destroy(rec);
                top = null;
            }
            var existing = stack.LastOrDefault(rec => rec.Activity.GetType() == type);
            bool singleTop = flags.HasFlag(ActivityFlags.SingleTop) || attr?.LaunchMode == LaunchMode.SingleTop;
            if (existing != null && (flags.HasFlag(ActivityFlags.ClearTop) || attr?.LaunchMode == LaunchMode.SingleTask || attr?.LaunchMode == LaunchMode.SingleInstance))
            {
                foreach (var rec in stack.SkipWhile(rec => rec != existing).Skip(1).Reverse().ToList()) Destroy(rec);
                if (!singleTop && attr?.LaunchMode != LaunchMode.SingleTask && attr?.LaunchMode != LaunchMode.SingleInstance) Destroy(existing);
                else { NewIntent(existing.Activity, intent); return; }
                top = stack.LastOrDefault();
            }
            else if (top != null && top.Activity.GetType() == type && singleTop)
            {
                NewIntent(top.Activity, intent);
                return;
            }

            Console.Error.WriteLine("[am] start " + type.Name + (intent.Data != null ? " " + intent.Data : ""));
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            if (top?.Activity.State == Activity.Lifecycle.Resumed) top.Activity.PerformPause();
            stack.Add(new Record { Activity = activity, Caller = result.Caller, RequestCode = result.Code, NoHistory = attr?.NoHistory == true || flags.HasFlag(ActivityFlags.NoHistory) });
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            if (top != null && stack.Contains(top) && !activity.IsFinishing)
            {
                if (top.NoHistory) Destroy(top);
                else if (top.Activity.State == Activity.Lifecycle.Paused) top.Activity.PerformStop();
            }
        }

        static void NewIntent(Activity activity, Intent intent)
        {
            Console.Error.WriteLine("[am] new intent to " + activity.GetType().Name + (intent.Data != null ? " " + intent.Data : ""));
            bool resumed = activity.State == Activity.Lifecycle.Resumed;
            if (resumed) activity.PerformPause();
            activity.PerformNewIntent(intent);
            if (activity.State == Activity.Lifecycle.Stopped) activity.PerformRestart();
            activity.PerformResume();
        }

        static void Finish(Activity activity, Result code, Intent data)
        {
            var rec = stack.Find(r => r.Activity == activity);
            if (rec == null) return;
            Console.Error.WriteLine("[am] finish " + activity.GetType().Name);
            bool wasTop = rec == stack.Last();
            if (wasTop && activity.State == Activity.Lifecycle.Resumed) activity.PerformPause();
            stack.Remove(rec);
            if (rec.Caller != null && !rec.Caller.IsDestroyed) rec.Caller.PerformActivityResult(rec.RequestCode, code, data);
            var below = stack.LastOrDefault()?.Activity;
            if (wasTop && below != null && below.State != Activity.Lifecycle.Resumed)
            {
                if (below.State == Activity.Lifecycle.Stopped) below.PerformRestart();
                below.PerformResume();
            }
            Destroy(rec);
        }

        static void Destroy(Record rec)
        {
            stack.Remove(rec);
            var a = rec.Activity;
            if (a.State == Activity.Lifecycle.Resumed) a.PerformPause();
            if (a.State == Activity.Lifecycle.Started || a.State == Activity.Lifecycle.Paused) a.PerformStop();
            if (a.State != Activity.Lifecycle.Destroyed) a.PerformDestroy();
        }
    }

    /// <summary>A command the screen cannot carry out (no such view, nothing to scroll...): printed, the app goes on.</summary>
    sealed class HostError : Exception
    {
        public HostError(string message) : base(message) { }
    }

    // The main thread's synchronization context: awaits on the UI thread come back through the looper.
    sealed class LooperContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => new Handler(Looper.MainLooper).Post(() => d(state));
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Looper.MainLooper.IsCurrentThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            new Handler(Looper.MainLooper).Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw error;
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    // Counts the app's HTTP requests in flight (every HttpClient reports to this listener), and names any that leave this machine.
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int inFlight;
        public static int InFlight => Volatile.Read(ref inFlight);
        public static void Start() => DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.Response") { Interlocked.Decrement(ref inFlight); return; }
            Interlocked.Increment(ref inFlight);
            if (e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value) is HttpRequestMessage request && request.RequestUri is Uri uri && (!uri.IsLoopback || Program.api != null && uri.Authority != new Uri(Program.api).Authority))
                Console.Error.WriteLine("[net] " + request.Method + " " + uri + (uri.IsLoopback ? " (not the app's server)" : " (not this machine)"));
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
