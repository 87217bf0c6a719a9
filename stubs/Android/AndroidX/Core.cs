// Stand-in for Xamarin.AndroidX.Core and CustomView: the compat helpers over the framework (ContextCompat, ViewCompat, window insets, accessibility, HtmlCompat, NestedScrollView).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View.Accessibility;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
        public static int GetColor(Context context, int id) => context.GetColor(id);
        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + Uri.EscapeDataString(file.Name));
    }
}

namespace AndroidX.Core.Content.Resources
{
    public class ResourcesCompat : Java.Lang.Object
    {
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id);
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme);
    }
}

namespace AndroidX.Core.Content.Res
{
    public class ResourcesCompat : AndroidX.Core.Content.Resources.ResourcesCompat
    {
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        readonly Context _context;
        NotificationManagerCompat(Context context) => _context = context;
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(context);
        public bool AreNotificationsEnabled() => _context.CheckSelfPermission("android.permission.POST_NOTIFICATIONS") == Permission.Granted;
    }
}

namespace AndroidX.Core.Graphics
{
    public sealed class Insets : Java.Lang.Object
    {
        public static readonly Insets None = new Insets(0, 0, 0, 0);
        Insets(int left, int top, int right, int bottom) => (Left, Top, Right, Bottom) = (left, top, right, bottom);
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
        public static Insets Of(int left, int top, int right, int bottom) => new Insets(left, top, right, bottom);
    }
}

namespace AndroidX.Core.Text
{
    public static class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0, FromHtmlModeCompact = 63;
        public static Java.Lang.ICharSequence FromHtml(string source, int flags) => Android.Text.Html.FromHtml(source, (Android.Text.FromHtmlOptions)flags);
    }
}

namespace AndroidX.Core.View
{
    using AndroidX.Core.Graphics;

    public interface IOnApplyWindowInsetsListener : IJavaObject
    {
        WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets);
    }

    public class NestedScrollingChildHelper : Java.Lang.Object
    {
        readonly Android.Views.View view;
        public NestedScrollingChildHelper(Android.Views.View view) { this.view = view; }
        public bool NestedScrollingEnabled { get => view.NestedScrollingEnabled; set => view.NestedScrollingEnabled = value; }
    }

    public class ViewCompat : Java.Lang.Object
    {
        static readonly ConditionalWeakTable<Android.Views.View, IOnApplyWindowInsetsListener> InsetsListeners = new();
        static readonly ConditionalWeakTable<Android.Views.View, WindowInsetsAnimationCompat.Callback> AnimationCallbacks = new();

        public static void SetTransitionName(Android.Views.View view, string transitionName) => view.TransitionName = transitionName;
        public static void SetAccessibilityDelegate(Android.Views.View v, AccessibilityDelegateCompat d) => v.SetAccessibilityDelegate(d == null ? null : new AccessibilityDelegateCompat.Bridge(d));
        public static void SetOnApplyWindowInsetsListener(Android.Views.View v, IOnApplyWindowInsetsListener listener) => InsetsListeners.AddOrUpdate(v, listener);
        public static void SetWindowInsetsAnimationCallback(Android.Views.View v, WindowInsetsAnimationCompat.Callback callback) => AnimationCallbacks.AddOrUpdate(v, callback);

        public static WindowInsetsCompat DispatchApplyWindowInsets(Android.Views.View view, WindowInsetsCompat insets)
        {
            if (InsetsListeners.TryGetValue(view, out var listener)) insets = listener.OnApplyWindowInsets(view, insets);
            if (AnimationCallbacks.TryGetValue(view, out var callback)) insets = callback.OnProgress(insets, new List<WindowInsetsAnimationCompat>());
            return insets;
        }
    }

    public static class GravityCompat
    {
        public const int Start = 8388611, End = 8388613;
    }

    public static class WindowCompat
    {
        public static void SetDecorFitsSystemWindows(Window window, bool decorFitsSystemWindows) => window.SetDecorFitsSystemWindows(decorFitsSystemWindows);
        static readonly ConditionalWeakTable<Window, WindowInsetsControllerCompat> Controllers = new();
        public static WindowInsetsControllerCompat GetInsetsController(Window window, Android.Views.View view) => Controllers.GetValue(window, _ => new WindowInsetsControllerCompat());
    }

    public sealed class WindowInsetsCompat : Java.Lang.Object
    {
        readonly Dictionary<int, Insets> _insets;
        readonly HashSet<int> _visible;

        public WindowInsetsCompat(IDictionary<int, Insets> insets, IEnumerable<int> visibleTypes)
        {
            _insets = new Dictionary<int, Insets>(insets);
            _visible = new HashSet<int>(visibleTypes);
        }

        public bool IsVisible(int typeMask) => _visible.Contains(typeMask);
        public Insets GetInsets(int typeMask) => _insets.TryGetValue(typeMask, out var i) ? i : Insets.None;

        public static class Type
        {
            public static int StatusBars() => 1;
            public static int NavigationBars() => 2;
            public static int Ime() => 8;
            public static int SystemBars() => 7;
        }
    }

    public sealed class WindowInsetsAnimationCompat : Java.Lang.Object
    {
        public abstract class Callback : Java.Lang.Object
        {
            public const int DispatchModeStop = 0, DispatchModeContinueOnSubtree = 1;
            protected Callback(int dispatchMode) => DispatchMode = dispatchMode;
            public int DispatchMode { get; }
            public virtual void OnPrepare(WindowInsetsAnimationCompat animation) { }
            public virtual BoundsCompat OnStart(WindowInsetsAnimationCompat animation, BoundsCompat bounds) => bounds;
            public abstract WindowInsetsCompat OnProgress(WindowInsetsCompat insets, IList<WindowInsetsAnimationCompat> runningAnimations);
            public virtual void OnEnd(WindowInsetsAnimationCompat animation) { }
        }

        public sealed class BoundsCompat : Java.Lang.Object
        {
            public BoundsCompat(Insets lowerBound, Insets upperBound) => (LowerBound, UpperBound) = (lowerBound, upperBound);
            public Insets LowerBound { get; }
            public Insets UpperBound { get; }
        }
    }

    public class AccessibilityDelegateCompat : Java.Lang.Object
    {
        public virtual void OnInitializeAccessibilityNodeInfo(Android.Views.View host, AccessibilityNodeInfoCompat info) { }
        public virtual bool PerformAccessibilityAction(Android.Views.View host, int action, Bundle args) => host.PerformAccessibilityAction((Android.Views.Accessibility.Action)action, args);

        internal sealed class Bridge : Android.Views.View.AccessibilityDelegate
        {
            readonly AccessibilityDelegateCompat _compat;
            public Bridge(AccessibilityDelegateCompat compat) => _compat = compat;
            public override void OnInitializeAccessibilityNodeInfo(Android.Views.View host, Android.Views.Accessibility.AccessibilityNodeInfo info) => _compat.OnInitializeAccessibilityNodeInfo(host, new AccessibilityNodeInfoCompat(info));
            public override bool PerformAccessibilityAction(Android.Views.View host, Android.Views.Accessibility.Action action, Bundle args) => _compat.PerformAccessibilityAction(host, (int)action, args);
        }
    }

    public class WindowInsetsControllerCompat : Java.Lang.Object
    {
        public bool AppearanceLightStatusBars { get; set; }
    }
}

namespace AndroidX.Core.View.Accessibility
{
    public class AccessibilityNodeInfoCompat : Java.Lang.Object
    {
        public const int ActionSelect = 4, ActionClick = 16;
        readonly Android.Views.Accessibility.AccessibilityNodeInfo _info;
        readonly Android.Graphics.Rect _boundsInParent = new Android.Graphics.Rect(), _boundsInScreen = new Android.Graphics.Rect();
        readonly List<int> _actions = new List<int>();

        public AccessibilityNodeInfoCompat(Android.Views.Accessibility.AccessibilityNodeInfo info) => _info = info;

        public static AccessibilityNodeInfoCompat Obtain() => new AccessibilityNodeInfoCompat(new Android.Views.Accessibility.AccessibilityNodeInfo());

        public int MParentVirtualDescendantId { get; set; } = -1;
        public string Text { get => _info.Text; set => _info.Text = value; }
        public string ContentDescription { get => _info.ContentDescription; set => _info.ContentDescription = value; }
        public string ViewIdResourceName { get => _info.ViewIdResourceName; set => _info.ViewIdResourceName = value; }
        public bool Clickable { get => _info.Clickable; set => _info.Clickable = value; }
        public IReadOnlyList<int> Actions => _actions;

        public void AddAction(int action)
        {
            _actions.Add(action);
            _info.AddAction((Android.Views.Accessibility.Action)action);
        }

        public void SetParent(Android.Views.View root, int virtualDescendantId) => MParentVirtualDescendantId = virtualDescendantId;
        public void SetBoundsInParent(Android.Graphics.Rect bounds) => _boundsInParent.Set(bounds);
        public void GetBoundsInParent(Android.Graphics.Rect outBounds) => outBounds.Set(_boundsInParent);
        public void SetBoundsInScreen(Android.Graphics.Rect bounds) => _boundsInScreen.Set(bounds);
        public void GetBoundsInScreen(Android.Graphics.Rect outBounds) => outBounds.Set(_boundsInScreen);
        public void Recycle() { }
    }
}

namespace AndroidX.CustomView.Widget
{
    public abstract class ExploreByTouchHelper : AndroidX.Core.View.AccessibilityDelegateCompat
    {
        public const int InvalidId = int.MinValue, HostId = -1;
        readonly Android.Views.View _host;

        protected ExploreByTouchHelper(Android.Views.View host) => _host = host;

        public int HoveredVirtualViewId { get; private set; } = InvalidId;

        public bool DispatchHoverEvent(MotionEvent e)
        {
            var id = GetVirtualViewAt(e.GetX(), e.GetY());
            HoveredVirtualViewId = id;
            return id != InvalidId;
        }

        public bool PerformVirtualAction(int virtualViewId, int action, Bundle arguments) => OnPerformActionForVirtualView(virtualViewId, action, arguments);

        public AccessibilityNodeInfoCompat CreateVirtualNode(int virtualViewId)
        {
            var node = AccessibilityNodeInfoCompat.Obtain();
            node.SetParent(_host, HostId);
            OnPopulateNodeForVirtualView(virtualViewId, node);
            return node;
        }

        protected abstract int GetVirtualViewAt(float x, float y);
        protected abstract void GetVisibleVirtualViews(IList<Java.Lang.Integer> virtualViewIds);
        protected abstract void OnPopulateNodeForVirtualView(int virtualViewId, AccessibilityNodeInfoCompat node);
        protected abstract bool OnPerformActionForVirtualView(int virtualViewId, int action, Bundle arguments);
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public bool SmoothScrollingEnabled { get; set; } = true;

        public override void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            base.ScrollTo(x, y);
            if (oldX != x || oldY != y) ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, x, y, oldX, oldY));
        }

        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public bool FullScroll(FocusSearchDirection direction) { ScrollTo(0, direction == FocusSearchDirection.Down ? Math.Max(0, (GetChildAt(0)?.Height ?? 0) - Height) : 0); return true; }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY) =>
                (V, ScrollX, ScrollY, OldScrollX, OldScrollY) = (v, scrollX, scrollY, oldScrollX, oldScrollY);
            public NestedScrollView V { get; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }
    }

    public static class TextViewCompat
    {
        public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit) =>
            textView.SetAutoSizeTextTypeUniformWithConfiguration(autoSizeMinTextSize, autoSizeMaxTextSize, autoSizeStepGranularity, unit);
    }
}
