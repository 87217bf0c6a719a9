// Stand-in for Xamarin.AndroidX.Fragment (AndroidX.Fragment.App): fragments, their manager and transactions, run in process.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object, ILifecycleOwner
    {
        internal int State;
        internal int MaxState = 5;
        internal int ContainerId;
        internal bool Added;
        // Removed by a transaction on the back stack: as on Android it stays created (its view
        // destroyed) until that transaction is popped and adds it again.
        internal bool InBackStack;
        bool _hidden;

        public Fragment() { }
        public Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => Host?.Activity;
        public Context Context => Host?.Context;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public FragmentManager FragmentManager => Host;
        public FragmentManager ParentFragmentManager => Host ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not associated with a fragment manager.");
        internal FragmentManager Host { get; set; }
        FragmentManager _child;
        public FragmentManager ChildFragmentManager => _child ??= new FragmentManager(null, this);
        public Fragment ParentFragment => Host?.ParentFragment;
        public bool IsAdded => Added && Host != null;
        public bool IsVisible => IsAdded && !_hidden && View != null && View.Parent != null;
        public bool IsResumed => State >= 5;
        public bool IsDetached { get; internal set; }
        public bool IsStateSaved => Host?.IsStateSaved ?? false;
        public bool IsHidden => _hidden;
        public bool IsRemoving { get; internal set; }
        public bool RetainInstance { get; set; }
        public bool HasOptionsMenu { get; set; }
        public Resources Resources => RequireContext().Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(RequireContext());
        public Lifecycle.Lifecycle Lifecycle { get; } = new Lifecycle.Lifecycle();
        public Java.Lang.Object ExitTransition { get; set; }
        public Java.Lang.Object EnterTransition { get; set; }
        public Java.Lang.Object SharedElementEnterTransition { get; set; }
        public Java.Lang.Object SharedElementReturnTransition { get; set; }

        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.");
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");
        public string GetString(int resId) => Resources.GetString(resId);
        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual Animation OnCreateAnimation(int transit, bool enter, int nextAnim) => null;
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, (int)resultCode, data);
        public void SetEnterSharedElementCallback(AndroidX.Core.App.SharedElementCallback callback) => EnterSharedElementCallback = callback;
        internal AndroidX.Core.App.SharedElementCallback EnterSharedElementCallback;

        public AndroidX.Activity.Result.ActivityResultLauncher RegisterForActivityResult(AndroidX.Activity.Result.Contract.ActivityResultContract contract, AndroidX.Activity.Result.IActivityResultCallback callback) =>
            new ResultLauncher(this, callback);

        sealed class ResultLauncher : AndroidX.Activity.Result.ActivityResultLauncher
        {
            readonly Fragment _fragment;
            readonly AndroidX.Activity.Result.IActivityResultCallback _callback;

            public ResultLauncher(Fragment fragment, AndroidX.Activity.Result.IActivityResultCallback callback) => (_fragment, _callback) = (fragment, callback);

            public override void Launch(Java.Lang.Object input) =>
                _fragment.RequireActivity().StartForResult((Intent)input, (code, data) => _callback.OnActivityResult(new AndroidX.Activity.Result.ActivityResult((int)code, data)));
        }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public virtual void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartActivityFromFragment(this, intent, requestCode);
        public void RequestPermissions(string[] permissions, int requestCode) => RequireActivity().RequestPermissionsFromFragment(this, permissions, requestCode);

        internal void SetHidden(bool hidden)
        {
            if (_hidden == hidden) return;
            _hidden = hidden;
            if (View != null) View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            OnHiddenChanged(hidden);
        }

        internal void MoveTo(int target)
        {
            target = Math.Min(target, MaxState);
            if (!Added || IsDetached) target = Math.Min(target, Added || InBackStack ? 2 : 0);
            while (State < target)
            {
                switch (State)
                {
                    case 0: Host.Dispatch(this, c => c.OnFragmentPreAttached(Host, this, Host.Context)); OnAttach(Host.Context); Host.Dispatch(this, c => c.OnFragmentAttached(Host, this, Host.Context)); break;
                    case 1: OnCreate(null); Host.Dispatch(this, c => c.OnFragmentCreated(Host, this, null)); break;
                    case 2: CreateView(); break;
                    case 3: OnStart(); Host.Dispatch(this, c => c.OnFragmentStarted(Host, this)); break;
                    case 4: OnResume(); Host.Dispatch(this, c => c.OnFragmentResumed(Host, this)); break;
                }
                State++;
                Lifecycle.Set(State);
                if (_child != null && State >= 2) _child.MoveAll(State);
            }
            while (State > target)
            {
                if (_child != null) _child.MoveAll(State - 1);
                switch (State)
                {
                    case 5: OnPause(); Host.Dispatch(this, c => c.OnFragmentPaused(Host, this)); break;
                    case 4: OnStop(); Host.Dispatch(this, c => c.OnFragmentStopped(Host, this)); break;
                    case 3: DestroyView(); break;
                    case 2: OnDestroy(); Host.Dispatch(this, c => c.OnFragmentDestroyed(Host, this)); break;
                    case 1: OnDetach(); Host.Dispatch(this, c => c.OnFragmentDetached(Host, this)); break;
                }
                State--;
                Lifecycle.Set(State);
            }
        }

        void CreateView()
        {
            var container = ContainerId != 0 ? Host.FindContainer(ContainerId) : null;
            if (ContainerId != 0 && container == null)
                throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + ContainerId.ToString("x") + " (" + (Resources.TryGetName(ContainerId, out _, out var id) ? id : "?") + ") for fragment " + GetType().Name);
            // A dialog fragment's dialog is made before its view, as Android makes it for the view's inflater.
            (this as DialogFragment)?.CreateDialog();
            View = OnCreateView(LayoutInflater, container, null);
            if (View != null)
            {
                View.SetTag(FragmentManager.FragmentTagKey, this);
                if (_hidden) View.Visibility = ViewStates.Gone;
                if (container != null && View.Parent == null) container.AddView(View);
                OnViewCreated(View, null);
                Host.Dispatch(this, c => c.OnFragmentViewCreated(Host, this, View, null));
            }
            (this as DialogFragment)?.SetUpDialog();
        }

        void DestroyView()
        {
            OnDestroyView();
            Host.Dispatch(this, c => c.OnFragmentViewDestroyed(Host, this));
            (View?.Parent as ViewGroup)?.RemoveView(View);
            View = null;
        }
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        bool _dismissed;

        public DialogFragment() { }
        public DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }
        public int Theme { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;

        public void SetStyle(int style, int theme) => Theme = theme;
        public void SetCancelable(bool cancelable) { Cancelable = cancelable; Dialog?.SetCancelable(cancelable); }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { if (!_dismissed) Dismiss(); }

        public virtual void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            _dismissed = false;
            return transaction.Add(this, tag).Commit();
        }

        public void ShowNow(FragmentManager manager, string tag) => Show(manager, tag);
        public virtual void Dismiss() => DismissInternal();
        public virtual void DismissAllowingStateLoss() => DismissInternal();

        void DismissInternal()
        {
            if (_dismissed) return;
            _dismissed = true;
            Dialog?.Dismiss();
            if (Host != null && Added) Host.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        internal void CreateDialog()
        {
            if (ShowsDialog) Dialog = OnCreateDialog(null);
        }

        internal void SetUpDialog()
        {
            if (!ShowsDialog || Dialog == null) return;
            if (View != null)
            {
                (View.Parent as ViewGroup)?.RemoveView(View);
                Dialog.SetContentView(View);
            }
            Dialog.SetCancelable(Cancelable);
            Dialog.SetOnCancelListener(this);
            Dialog.SetOnDismissListener(this);
            Dialog.Show();
        }

        void IDialogInterfaceOnCancelListener.OnCancel(IDialogInterface dialog) => OnCancel(dialog);
        void IDialogInterfaceOnDismissListener.OnDismiss(IDialogInterface dialog) => OnDismiss(dialog);

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if (Dialog != null)
            {
                _dismissed = true;
                Dialog.Dismiss();
                Dialog = null;
            }
        }
    }

    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        FragmentManager _fragments;
        readonly Dictionary<int, Fragment> _pending = new Dictionary<int, Fragment>();
        readonly Dictionary<int, Action<Result, Intent>> _launched = new Dictionary<int, Action<Result, Intent>>();
        int _nextRequestCode = 0xFF00;
        internal int HostState;

        public FragmentActivity() { }
        public FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => _fragments ??= new FragmentManager(this, null);

        internal void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            _pending[requestCode] = fragment;
            StartActivityForResult(intent, requestCode);
        }

        internal void StartForResult(Intent intent, Action<Result, Intent> onResult)
        {
            var code = _nextRequestCode++;
            _launched[code] = onResult;
            StartActivityForResult(intent, code);
        }

        internal void RequestPermissionsFromFragment(Fragment fragment, string[] permissions, int requestCode)
        {
            _pending[requestCode] = fragment;
            RequestPermissions(permissions, requestCode);
        }

        void Move(int state)
        {
            HostState = state;
            SupportFragmentManager.MoveAll(state);
        }

        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); Move(3); }
        protected override void OnStart() { base.OnStart(); Move(4); }
        protected override void OnResume() { base.OnResume(); Move(5); }
        protected override void OnPause() { Move(4); base.OnPause(); }
        protected override void OnStop() { Move(3); base.OnStop(); }
        protected override void OnDestroy() { Move(0); base.OnDestroy(); }
        // As AndroidX's back dispatcher: the fragment back stack is popped before the activity finishes.
        public override void OnBackPressed() { if (!SupportFragmentManager.PopBackStackImmediate()) base.OnBackPressed(); }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (_pending.Remove(requestCode, out var fragment)) fragment.OnActivityResult(requestCode, resultCode, data);
            if (_launched.Remove(requestCode, out var onResult)) onResult(resultCode, data);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (_pending.Remove(requestCode, out var fragment)) fragment.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }

    public class FragmentFactory : Java.Lang.Object
    {
        public virtual Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className) =>
            (Fragment)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        internal const int FragmentTagKey = 0x7f0b0000;
        readonly FragmentActivity _activity;
        internal readonly Fragment ParentFragment;
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
        readonly List<BackStackRecord> _pending = new List<BackStackRecord>();
        readonly List<(FragmentLifecycleCallbacks Callbacks, bool Recursive)> _callbacks = new();
        int _nextId;

        public static Fragment FindFragment(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.GetTag(FragmentTagKey) is Fragment fragment)
                    return fragment;
            throw new Java.Lang.IllegalStateException("View " + view + " does not have a Fragment set");
        }

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            ParentFragment = parent;
        }

        internal FragmentActivity Activity => _activity ?? ParentFragment?.Activity;
        internal Context Context => (Context)_activity ?? ParentFragment?.Context;
        int HostState => _activity != null ? _activity.HostState : ParentFragment?.State ?? 0;

        public event EventHandler BackStackChanged;
        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;
        public bool IsStateSaved => false;
        public bool IsDestroyed => _activity != null ? _activity.HostState == 0 && _activity.IsDestroyed : ParentFragment == null || ParentFragment.State == 0 && !ParentFragment.IsAdded;
        public FragmentFactory FragmentFactory { get; set; } = new FragmentFactory();

        public FragmentTransaction BeginTransaction() => new BackStackRecord(this);
        public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];
        // As on Android: the added fragments first, then those the back stack holds (replaced or removed by a step that can be popped).
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag) ?? _backStack.SelectMany(r => r.Removed).LastOrDefault(f => f.Tag == tag);
        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.ContainerId == id);
        public bool ExecutePendingTransactions()
        {
            var ran = false;
            for (; _pending.Count > 0; ran = true)
            {
                var record = _pending[0];
                _pending.RemoveAt(0);
                Execute(record);
            }
            return ran;
        }
        public void RegisterFragmentLifecycleCallbacks(FragmentLifecycleCallbacks cb, bool recursive) => _callbacks.Add((cb, recursive));
        public void UnregisterFragmentLifecycleCallbacks(FragmentLifecycleCallbacks cb) => _callbacks.RemoveAll(c => c.Callbacks == cb);

        public void PopBackStack() => PopBackStackImmediate();
        public void PopBackStack(string name, int flags) => PopBackStackImmediate(name, flags);
        public void PopBackStack(int id, int flags) => Pop(_backStack.FindLastIndex(r => r.Id == id), flags);
        public bool PopBackStackImmediate(int id, int flags) => Pop(_backStack.FindLastIndex(r => r.Id == id), flags);
        public bool PopBackStackImmediate() => _backStack.Count > 0 && Pop(_backStack.Count - 1, PopBackStackInclusive);
        public bool PopBackStackImmediate(string name, int flags) =>
            name == null ? Pop(flags == PopBackStackInclusive ? 0 : _backStack.Count - 1, PopBackStackInclusive) : Pop(_backStack.FindLastIndex(r => r.Name == name), flags);

        bool Pop(int index, int flags)
        {
            if (index < 0 || index >= _backStack.Count) return false;
            if ((flags & PopBackStackInclusive) == 0) index++;
            if (index >= _backStack.Count) return false;
            while (_backStack.Count > index)
            {
                var record = _backStack[^1];
                _backStack.RemoveAt(_backStack.Count - 1);
                record.Reverse();
            }
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        // As on Android, Commit queues the transaction for the main looper; CommitNow runs it at once.
        internal int Enqueue(BackStackRecord record)
        {
            if (record.OnBackStack) record.Id = _nextId++;
            _pending.Add(record);
            new Handler(Looper.MainLooper).Post(() => ExecutePendingTransactions());
            return record.Id;
        }

        internal int Execute(BackStackRecord record)
        {
            record.Run();
            if (record.Name != null || record.OnBackStack)
            {
                if (record.Id < 0) record.Id = _nextId++;
                _backStack.Add(record);
                BackStackChanged?.Invoke(this, EventArgs.Empty);
            }
            return record.OnBackStack ? record.Id : -1;
        }

        internal void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (fragment.Host != null && fragment.Host != this) throw new Java.Lang.IllegalStateException("Fragment already added to another manager: " + fragment);
            fragment.Host = this;
            fragment.ContainerId = containerId;
            if (tag != null) fragment.Tag = tag;
            fragment.Added = true;
            fragment.InBackStack = false;
            fragment.IsRemoving = false;
            fragment.IsDetached = false;
            _added.Remove(fragment);
            _added.Add(fragment);
            fragment.MoveTo(HostState);
        }

        internal void RemoveFragment(Fragment fragment)
        {
            if (!_added.Remove(fragment)) return;
            fragment.IsRemoving = true;
            fragment.Added = false;
            // As on Android, one the back stack keeps (replaced or removed by a step that can be popped) only
            // loses its view: MoveTo's rule for a fragment not added takes it there, any other to nothing.
            Refresh(fragment);
            fragment.IsRemoving = false;
        }

        // As on Android, a manager's lifecycle step also runs its pending transactions.
        internal void MoveAll(int state)
        {
            foreach (var fragment in _added.Concat(_backStack.SelectMany(r => r.Removed).Where(f => !f.Added)).ToList()) fragment.MoveTo(state);
            if (state > 0) ExecutePendingTransactions();
        }

        internal void Refresh(Fragment fragment) => fragment.MoveTo(HostState);

        internal ViewGroup FindContainer(int id) =>
            (ParentFragment != null ? ParentFragment.View?.FindViewById(id) : Activity?.FindViewById(id)) as ViewGroup;

        internal void Dispatch(Fragment fragment, Action<FragmentLifecycleCallbacks> action)
        {
            for (var fm = this; fm != null; fm = fm.ParentFragment?.Host)
                foreach (var (cb, recursive) in fm._callbacks.ToList())
                    if (fm == this || recursive) action(cb);
        }

        public interface IBackStackEntry
        {
            int Id { get; }
            string Name { get; }
        }

        public abstract class FragmentLifecycleCallbacks : Java.Lang.Object
        {
            public virtual void OnFragmentPreAttached(FragmentManager fm, Fragment f, Context context) { }
            public virtual void OnFragmentAttached(FragmentManager fm, Fragment f, Context context) { }
            public virtual void OnFragmentCreated(FragmentManager fm, Fragment f, Bundle savedInstanceState) { }
            public virtual void OnFragmentViewCreated(FragmentManager fm, Fragment f, View v, Bundle savedInstanceState) { }
            public virtual void OnFragmentStarted(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentResumed(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentPaused(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentStopped(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentViewDestroyed(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentDestroyed(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentDetached(FragmentManager fm, Fragment f) { }
        }
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitFragmentOpen = 4097, TransitFragmentClose = 8194, TransitFragmentFade = 4099;
        internal readonly List<(char Op, Fragment Fragment, int Container, string Tag, object Arg)> Ops = new();
        internal bool OnBackStack;
        internal string Name;

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op('a', fragment, containerViewId, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op('a', fragment, containerViewId, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Op('a', fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op('r', fragment, containerViewId, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op('r', fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Op('d', fragment, 0, null);
        public FragmentTransaction Hide(Fragment fragment) => Op('h', fragment, 0, null);
        public FragmentTransaction Show(Fragment fragment) => Op('s', fragment, 0, null);
        public FragmentTransaction Detach(Fragment fragment) => Op('t', fragment, 0, null);
        public FragmentTransaction Attach(Fragment fragment) => Op('c', fragment, 0, null);
        public FragmentTransaction SetMaxLifecycle(Fragment fragment, Lifecycle.Lifecycle.State state) { Ops.Add(('m', fragment, 0, null, state)); return this; }
        public FragmentTransaction AddToBackStack(string name) { OnBackStack = true; Name = name; return this; }
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;
        public FragmentTransaction AddSharedElement(View sharedElement, string name) => this;

        FragmentTransaction Op(char op, Fragment fragment, int container, string tag)
        {
            Ops.Add((op, fragment, container, tag, null));
            return this;
        }

        public abstract int Commit();
        public abstract int CommitAllowingStateLoss();
        public abstract void CommitNow();
        public abstract void CommitNowAllowingStateLoss();
    }

    sealed class BackStackRecord : FragmentTransaction, FragmentManager.IBackStackEntry
    {
        readonly FragmentManager _manager;
        readonly List<Action> _undo = new List<Action>();
        internal readonly List<Fragment> Removed = new List<Fragment>();
        bool _committed;

        public BackStackRecord(FragmentManager manager) => _manager = manager;

        public int Id { get; set; } = -1;
        string FragmentManager.IBackStackEntry.Name => Name;

        public override int Commit()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            return _manager.Enqueue(this);
        }

        public override int CommitAllowingStateLoss() => Commit();
        public override void CommitNow()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            _manager.Execute(this);
        }
        public override void CommitNowAllowingStateLoss() => CommitNow();

        internal void Run()
        {
            // As on Android, a fragment this transaction adds moves no further than the max lifecycle it sets.
            foreach (var (op, f, _, _, arg) in Ops)
                if (op == 'm' && !f.Added) f.MaxState = ((Lifecycle.Lifecycle.State)arg).FragmentState;
            foreach (var (op, f, container, tag, arg) in Ops)
            {
                switch (op)
                {
                    case 'a':
                        _manager.AddFragment(f, container, tag);
                        _undo.Add(() => _manager.RemoveFragment(f));
                        break;
                    case 'r':
                        foreach (var old in _manager.Fragments.Where(o => o.ContainerId == container && o != f))
                        {
                            old.InBackStack = OnBackStack;
                            _manager.RemoveFragment(old);
                            Removed.Add(old);
                            var oldContainer = old.ContainerId;
                            var oldTag = old.Tag;
                            _undo.Add(() => _manager.AddFragment(old, oldContainer, oldTag));
                        }
                        _manager.AddFragment(f, container, tag);
                        _undo.Add(() => _manager.RemoveFragment(f));
                        break;
                    case 'd':
                        {
                            var oldContainer = f.ContainerId;
                            var oldTag = f.Tag;
                            f.InBackStack = OnBackStack;
                            _manager.RemoveFragment(f);
                            Removed.Add(f);
                            _undo.Add(() => _manager.AddFragment(f, oldContainer, oldTag));
                        }
                        break;
                    case 'h': f.SetHidden(true); _undo.Add(() => f.SetHidden(false)); break;
                    case 's': f.SetHidden(false); _undo.Add(() => f.SetHidden(true)); break;
                    case 't': f.IsDetached = true; _manager.Refresh(f); _undo.Add(() => { f.IsDetached = false; _manager.Refresh(f); }); break;
                    case 'c': f.IsDetached = false; _manager.Refresh(f); _undo.Add(() => { f.IsDetached = true; _manager.Refresh(f); }); break;
                    case 'm':
                        {
                            var before = f.MaxState;
                            f.MaxState = ((Lifecycle.Lifecycle.State)arg).FragmentState;
                            _manager.Refresh(f);
                            _undo.Add(() => { f.MaxState = before; _manager.Refresh(f); });
                        }
                        break;
                }
            }
        }

        internal void Reverse()
        {
            for (int i = _undo.Count - 1; i >= 0; i--) _undo[i]();
        }
    }

    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0, BehaviorResumeOnlyCurrentFragment = 1;
        readonly FragmentManager _manager;

        protected FragmentPagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }
        protected FragmentPagerAdapter(FragmentManager fm, int behavior) => _manager = fm;

        public abstract Fragment GetItem(int position);
        public virtual long GetItemId(int position) => position;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var tag = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = _manager.FindFragmentByTag(tag);
            if (fragment == null)
            {
                fragment = GetItem(position);
                _manager.BeginTransaction().Add(container.Id, fragment, tag).CommitNowAllowingStateLoss();
            }
            else if (fragment.IsDetached)
            {
                _manager.BeginTransaction().Attach(fragment).CommitNowAllowingStateLoss();
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) =>
            _manager.BeginTransaction().Detach((Fragment)@object).CommitNowAllowingStateLoss();

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }

    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0, BehaviorResumeOnlyCurrentFragment = 1;
        readonly FragmentManager _manager;
        readonly Dictionary<int, Fragment> _fragments = new Dictionary<int, Fragment>();

        protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }
        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior) => _manager = fm;

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_fragments.TryGetValue(position, out var fragment)) return fragment;
            fragment = GetItem(position);
            _fragments[position] = fragment;
            _manager.BeginTransaction().Add(container.Id, fragment).CommitNowAllowingStateLoss();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            _fragments.Remove(position);
            _manager.BeginTransaction().Remove((Fragment)@object).CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner
    {
    }

    public class Lifecycle : Java.Lang.Object
    {
        public State CurrentState { get; private set; } = State.Initialized;

        internal void Set(int fragmentState) =>
            CurrentState = fragmentState >= 5 ? State.Resumed : fragmentState >= 4 ? State.Started : fragmentState >= 2 ? State.Created : fragmentState >= 1 ? State.Initialized : State.Destroyed;

        public sealed class State : Java.Lang.Object
        {
            public static readonly State Destroyed = new State(0, 0), Initialized = new State(1, 1), Created = new State(2, 3), Started = new State(3, 4), Resumed = new State(4, 5);
            readonly int _ordinal;
            internal readonly int FragmentState;

            State(int ordinal, int fragmentState)
            {
                _ordinal = ordinal;
                FragmentState = fragmentState;
            }

            public bool IsAtLeast(State state) => _ordinal >= state._ordinal;
        }
    }
}
