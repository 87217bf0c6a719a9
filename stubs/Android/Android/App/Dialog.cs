// Stand-in for Mono.Android's Android.App dialogs and system services: Dialog, AlertDialog (buttons that can be clicked), DownloadManager (real HTTP download), PendingIntent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public static event Action<Dialog> Shown;
        Window window;
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) : this(context) { }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public Window Window => window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;
        public event EventHandler<DialogKeyEventArgs> KeyPress;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener l) => dismissListener = l;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener l) => cancelListener = l;
        IDialogInterfaceOnKeyListener keyListener;
        public void SetOnKeyListener(IDialogInterfaceOnKeyListener l) => keyListener = l;
        public bool DispatchKeyEvent(KeyEvent e)
        {
            if (keyListener?.OnKey(this, e.KeyCode, e) == true) return true;
            var a = new DialogKeyEventArgs(false, e.KeyCode, e);
            KeyPress?.Invoke(this, a);
            if (a.Handled) return true;
            if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up) { OnBackPressed(); return true; }
            return false;
        }
        public virtual void SetContentView(View view) { var c = (ViewGroup)Window.FindViewById(Android.Resource.Id.Content); c.RemoveAllViews(); c.AddView(view); }
        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public virtual void SetTitle(string title) => Title = title;
        public virtual void SetTitle(int titleId) => Title = Context.GetString(titleId);
        public string Title { get; protected set; }
        public void SetCancelable(bool flag) => Cancelable = flag;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        bool created;
        public virtual void Show()
        {
            if (!created) { created = true; OnCreate(null); }
            if (IsShowing) return;
            IsShowing = true;
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
            Shown?.Invoke(this);
        }
        public void Create() { if (!created) { created = true; OnCreate(null); } }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            OnStop();
            dismissListener?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Cancel() { cancelListener?.OnCancel(this); CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public void Hide() => IsShowing = false;
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
    }

    public class DialogKeyEventArgs : EventArgs
    {
        public DialogKeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
        public bool Handled { get; set; }
        public Keycode KeyCode { get; }
        public KeyEvent Event { get; }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, Button> buttons = new Dictionary<DialogButtonType, Button>();
        protected AlertDialog(Context context) : base(context) { }
        public string Message { get; private set; }
        public View View { get; private set; }
        public IList<string> Items { get; private set; }
        public int CheckedItem { get; private set; } = -1;
        EventHandler<DialogClickEventArgs> itemHandler;
        public Button GetButton(int whichButton) => buttons.TryGetValue((DialogButtonType)whichButton, out var b) ? b : null;
        public Button GetButton(DialogButtonType whichButton) => GetButton((int)whichButton);
        public ListView ListView { get; private set; }
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => View = view;
        public void ClickItem(int which) { CheckedItem = which; ListView?.SetItemChecked(which, true); itemHandler?.Invoke(this, new DialogClickEventArgs(which)); }
        void AddButton(DialogButtonType type, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Context) { Text = text, Id = (int)type };
            b.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs((int)type)); Dismiss(); };
            buttons[type] = b;
        }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => AddButton((DialogButtonType)whichButton, text, handler);

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) : this(context, new AlertDialog(context)) { }
            protected Builder(Context context, AlertDialog dialog) { this.dialog = dialog; Context = context; }
            public Builder(Context context, int themeResId) : this(context) { }
            public Context Context { get; }
            string S(int id) => Context.GetString(id);
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(S(titleId));
            public Builder SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(S(messageId));
            public Builder SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());
            public Builder SetIcon(int iconId) => this;
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetView(int layoutResId) => SetView(LayoutInflater.From(Context).Inflate(layoutResId, null));
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(DialogButtonType.Positive, text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(S(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(DialogButtonType.Negative, text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(S(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.AddButton(DialogButtonType.Neutral, text, handler); return this; }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(S(textId), handler);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.Items = items; dialog.itemHandler = (s, e) => { handler?.Invoke(s, e); dialog.Dismiss(); }; return this; }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                // A choice list keeps its check in the dialog's ListView, where OK handlers read CheckedItemPosition.
                dialog.Items = items; dialog.CheckedItem = checkedItem; dialog.itemHandler = handler;
                dialog.ListView = new ListView(Context) { ChoiceMode = ChoiceMode.Single };
                if (checkedItem >= 0) dialog.ListView.SetItemChecked(checkedItem, true);
                return this;
            }
            public Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                var items = new List<string>();
                for (int i = 0; i < adapter.Count; i++) items.Add(adapter.GetItem(i)?.ToString());
                return SetSingleChoiceItems(items.ToArray(), checkedItem, handler);
            }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { dialog.SetOnDismissListener(l); return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener l) { dialog.SetOnCancelListener(l); return this; }
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    [Flags] public enum DownloadNetwork { Mobile = 1, Wifi = 2 }
    public enum DownloadVisibility { Visible = 0, VisibleNotifyCompleted = 1, Hidden = 2, VisibleNotifyOnlyCompletion = 3 }

    public class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE", ExtraDownloadId = "extra_download_id";
        static long nextId;
        public static HttpMessageHandler Handler { get; set; } = new HttpClientHandler();
        public long Enqueue(Request request)
        {
            var id = System.Threading.Interlocked.Increment(ref nextId);
            Task.Run(async () =>
            {
                try
                {
                    using var client = new HttpClient(Handler, false);
                    var msg = new HttpRequestMessage(HttpMethod.Get, request.Uri.ToString());
                    foreach (var h in request.Headers) msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using var resp = await client.SendAsync(msg);
                    var path = request.Destination ?? Path.Combine(Path.GetTempPath(), request.Title ?? id.ToString());
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, await resp.Content.ReadAsByteArrayAsync());
                }
                catch (Exception) { }
                var done = new Intent(ActionDownloadComplete);
                done.PutExtra(ExtraDownloadId, id);
                Application.Context.SendBroadcast(done);
            });
            return id;
        }

        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
            public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
            public string Title { get; private set; }
            public string Description { get; private set; }
            public string MimeType { get; private set; }
            public string Destination { get; private set; }
            public Request AddRequestHeader(string header, string value) { Headers[header] = value; return this; }
            public void AllowScanningByMediaScanner() { }
            public Request SetMimeType(string mimeType) { MimeType = mimeType; return this; }
            public Request SetAllowedNetworkTypes(DownloadNetwork flags) => this;
            public Request SetNotificationVisibility(DownloadVisibility visibility) => this;
            public Request SetTitle(string title) { Title = title; return this; }
            public Request SetDescription(string description) { Description = description; return this; }
            public Request SetDestinationInExternalPublicDir(string dirType, string subPath) { Destination = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(dirType).AbsolutePath, subPath); return this; }
        }
    }

    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864, Mutable = 33554432 }

    public class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
        public void Send() => Application.Context.StartActivity(Intent);
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1 }

    public class AlarmManager : Java.Lang.Object
    {
        public const int Rtc = 1, RtcWakeup = 0;
        public void Set(int type, long triggerAtMillis, PendingIntent operation) => new Handler().PostDelayed(operation.Send, Math.Max(0, triggerAtMillis - Java.Lang.JavaSystem.CurrentTimeMillis()));
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Set((int)type, triggerAtMillis, operation);
        public void Cancel(PendingIntent operation) { }
    }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        static readonly List<NotificationChannel> channels = new List<NotificationChannel>();
        public IList<NotificationChannel> NotificationChannels { get { lock (channels) return channels.ToArray(); } }
        // On Android 13 the app's notifications are on once POST_NOTIFICATIONS is granted.
        public bool AreNotificationsEnabled() { lock (Content.PM.PackageManager.GrantedPermissions) return Content.PM.PackageManager.GrantedPermissions.Contains(Manifest.Permission.PostNotifications); }
        public void Cancel(int id) { }
    }
}
