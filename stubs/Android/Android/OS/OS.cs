// Stand-in for Mono.Android's Android.OS: Bundle (a dictionary), Handler/Looper (a UI queue), Build, SystemClock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public bool IsEmpty => map.Count == 0;
        public int Size() => map.Count;
        public void Remove(string key) => map.Remove(key);
        public void Clear() => map.Clear();
        public void PutAll(Bundle b) { foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        public object Get(string key) => map.TryGetValue(key, out var v) ? v : null;
        T Get<T>(string key, T def) => map.TryGetValue(key, out var v) && v is T t ? t : def;
        public void Put(string key, object value) => map[key] = value;
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutFloat(string key, float value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutBundle(string key, Bundle value) => map[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value;
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public void PutParcelableArrayList(string key, IList value) => map[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string def) => Get(key, def);
        public int GetInt(string key, int def = 0) => Get(key, def);
        public long GetLong(string key, long def = 0) => Get(key, def);
        public float GetFloat(string key, float def = 0) => Get(key, def);
        public double GetDouble(string key, double def = 0) => Get(key, def);
        public bool GetBoolean(string key, bool def = false) => Get(key, def);
        public Bundle GetBundle(string key) => Get<Bundle>(key, null);
        public IList<string> GetStringArrayList(string key) => Get<IList<string>>(key, null);
        public string[] GetStringArray(string key) => Get<string[]>(key, null);
    }

    public class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        readonly BlockingCollection queue = new BlockingCollection();
        Thread thread;
        public static Looper MainLooper => main;
        public static Looper MyLooper() => main.thread == Thread.CurrentThread ? main : null;
        public Thread Thread => thread;
        public bool IsCurrentThread => thread == null || thread == Thread.CurrentThread;
        public static void Prepare() { }
        public static void Loop() { main.thread = Thread.CurrentThread; for (; ; ) main.Run(main.queue.Take()); }
        public static void RunPending() { while (main.queue.TryTake(out var a)) main.Run(a); }
        internal void Enqueue(Action a) { if (thread == null) a(); else { Interlocked.Increment(ref pending); queue.Add(a); } }
        void Run(Action a) { try { a(); } finally { Interlocked.Decrement(ref pending); } }
        // What a host waits for before it calls the UI idle: posts queued or running, delayed posts not yet due.
        int pending, delayed;
        internal int Pending => Volatile.Read(ref pending);
        internal int Delayed => Volatile.Read(ref delayed);
        internal void Schedule(Action a, long delayMillis)
        {
            Interlocked.Increment(ref delayed);
            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => { Enqueue(a); Interlocked.Decrement(ref delayed); });
        }

        sealed class BlockingCollection
        {
            readonly System.Collections.Concurrent.BlockingCollection<Action> q = new System.Collections.Concurrent.BlockingCollection<Action>();
            public void Add(Action a) => q.Add(a);
            public Action Take() => q.Take();
            public bool TryTake(out Action a) => q.TryTake(out a);
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        readonly Action<Message> callback;
        readonly List<Pending> pending = new List<Pending>();
        sealed class Pending { public Action Action; public bool Cancelled; }
        public Handler() : this(Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper ?? Looper.MainLooper; }
        public Handler(Looper looper, Action<Message> callback) : this(looper) { this.callback = callback; }
        public Looper Looper => looper;
        public virtual void HandleMessage(Message msg) => callback?.Invoke(msg);
        public bool Post(Action action) { Run(action, 0); return true; }
        public bool Post(Java.Lang.IRunnable r) => Post(r.Run);
        public bool PostDelayed(Action action, long delayMillis) { Run(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
        public void RemoveCallbacks(Action action) => Cancel(action);
        public void RemoveCallbacks(Java.Lang.IRunnable r) => RemoveCallbacks(r.Run);

        void Run(Action action, long delay)
        {
            var p = new Pending { Action = action };
            lock (pending) pending.Add(p);
            Action guarded = () => { lock (pending) pending.Remove(p); if (!p.Cancelled) action(); };
            if (delay <= 0) looper.Enqueue(guarded);
            else looper.Schedule(guarded, delay);
        }

        void Cancel(Action action)
        {
            lock (pending) foreach (var p in pending) if (action == null || p.Action == action) p.Cancelled = true;
        }
    }

    public class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public static Message Obtain() => new Message();
    }

    public enum BuildVersionCodes
    {
        Base = 1, Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34,
    }

    public static class Build
    {
        public static string Model { get; set; } = "stand-in";
        public static string Manufacturer { get; set; } = "stand-in";
        public static string Brand { get; set; } = "stand-in";
        public static string Device { get; set; } = "stand-in";
        public static string Product { get; set; } = "stand-in";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
            public static string Release { get; set; } = "13";
        }
    }

    public static class SystemClock
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static long ElapsedRealtime() => clock.ElapsedMilliseconds;
        public static long UptimeMillis() => clock.ElapsedMilliseconds;
    }

    public static class Environment
    {
        public static string DirectoryDownloads = "Download";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), type));
    }

    public class Vibrator : Java.Lang.Object
    {
        public static Vibrator FromContext(Android.Content.Context context) => new Vibrator();
        public void Vibrate(VibrationEffect effect) { }
        public void Vibrate(long ms) { }
    }

    public class VibrationEffect : Java.Lang.Object
    {
        public const int DefaultAmplitude = -1;
        public static VibrationEffect CreateOneShot(long ms, int amplitude) => new VibrationEffect();
    }
}
