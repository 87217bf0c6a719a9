// Stand-in for Mono.Android's Android.Views helpers: motion/key events, gravity, menus, window, display, gestures.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, HoverMove = 7, Scroll = 8, HoverEnter = 9, HoverExit = 10, Mask = 255 }
    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum Keycode { Unknown = 0, Back = 4, Num0 = 7, DpadCenter = 23, Tab = 61, Space = 62, Enter = 66, Del = 67, Search = 84, Menu = 82, Escape = 111 }
    [Flags] public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, Center = 17, FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613, ClipHorizontal = 8, ClipVertical = 128 }
    [Flags] public enum WindowManagerFlags { DimBehind = 2, BlurBehind = 4, NotFocusable = 8, NotTouchable = 16, KeepScreenOn = 128, LayoutInScreen = 256, LayoutNoLimits = 512, Fullscreen = 1024, ForceNotFullscreen = 2048, Secure = 8192, TranslucentStatus = 67108864, TranslucentNavigation = 134217728, DrawsSystemBarBackgrounds = int.MinValue }
    [Flags] public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48, MaskAdjust = 240, MaskState = 15 }
    [Flags] public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

    public class MotionEvent : Java.Lang.Object
    {
        float x, y;
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y, RawX = x, RawY = y };
        public static MotionEvent Obtain(MotionEvent o) => Obtain(o.DownTime, o.EventTime, o.Action, o.x, o.y, 0);
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        public int PointerCount => 1;
        public float GetX() => x;
        public float GetY() => y;
        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;
        public void Recycle() { }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class Gravity
    {
        public static void Apply(GravityFlags gravity, int w, int h, Rect container, Rect outRect)
        {
            int x = (gravity & GravityFlags.CenterHorizontal) == GravityFlags.CenterHorizontal && (gravity & GravityFlags.Left) != GravityFlags.Left ? container.Left + (container.Width() - w) / 2 : (gravity & GravityFlags.Right) == GravityFlags.Right && (gravity & GravityFlags.Left) != GravityFlags.Left ? container.Right - w : container.Left;
            int y = (gravity & GravityFlags.Bottom) == GravityFlags.Bottom ? container.Bottom - h : (gravity & GravityFlags.CenterVertical) != 0 ? container.Top + (container.Height() - h) / 2 : container.Top;
            outRect.Set(x, y, x + w, y + h);
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        Drawable Icon { get; }
        View ActionView { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetActionView(View view);
        IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum);
        IMenuItem SetContentDescription(Java.Lang.ICharSequence contentDescription);
        Java.Lang.ICharSequence ContentDescriptionFormatted { get; }
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(string title);
        void RemoveItem(int id);
        void Clear();
        bool HasVisibleItems { get; }
    }


    public static class MenuItemExtensions
    {
        public static IMenuItem SetContentDescription(this IMenuItem item, string contentDescription) => item.SetContentDescription(contentDescription == null ? null : new Java.Lang.String(contentDescription));
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();
        public int Size() => items.Count;
        public IMenuItem GetItem(int index) => items[index];
        public IMenuItem FindItem(int id) => items.Find(i => i.ItemId == id);
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(itemId, groupId, order) { Title = title }; items.Add(i); return i; }
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);
        public void Clear() => items.Clear();
        public bool HasVisibleItems => items.Exists(i => i.IsVisible);
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, int groupId = 0, int order = 0) { ItemId = id; GroupId = groupId; Order = order; }
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public Drawable Icon { get; private set; }
        public View ActionView { get; private set; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = Content.Res.Resources.System.GetDrawable(iconRes); return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) => this;
        public Java.Lang.ICharSequence ContentDescriptionFormatted { get; private set; }
        public IMenuItem SetContentDescription(Java.Lang.ICharSequence contentDescription) { ContentDescriptionFormatted = contentDescription; return this; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }
        public void Inflate(int menuRes, IMenu menu)
        {
            if (!Content.Res.Resources.TryGetName(menuRes, out _, out var name) || Content.Res.Resources.FindFile("menu", name) is not string f) return;
            foreach (var e in System.Xml.Linq.XDocument.Load(f).Descendants("item"))
            {
                var a = LayoutInflater.Attrs(e);
                var id = a.GetAttributeValue(null, "id");
                var title = a.GetAttributeValue(null, "title");
                var item = menu.Add(0, id == null ? 0 : LayoutInflater.ResolveId(id), 0, title != null && title.StartsWith("@string/") ? Content.Res.Resources.Unescape(Content.Res.Resources.Lookup("string", title.Substring(8))?.Value ?? "") : title);
                if (a.GetAttributeValue(null, "visible") == "false") item.SetVisible(false);
            }
        }
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay => new Display();
        public void AddView(View view, ViewGroup.LayoutParams p) { view.LayoutParameters = p; view.DispatchAttached(true); }
        public void RemoveView(View view) => view.DispatchAttached(false);
        public void UpdateViewLayout(View view, ViewGroup.LayoutParams p) => view.LayoutParameters = p;
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public int BlurBehindRadius { get; set; }
        public float Alpha { get; set; } = 1f;
        public int X { get; set; }
        public int Y { get; set; }
        public int WindowAnimations { get; set; }
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.SetTo(Content.Res.Resources.System.DisplayMetrics);
        public void GetRealMetrics(DisplayMetrics outMetrics) => GetMetrics(outMetrics);
        public void GetSize(Point outSize) { var m = Content.Res.Resources.System.DisplayMetrics; outSize.Set(m.WidthPixels, m.HeightPixels); }
        public void GetRealSize(Point outSize) => GetSize(outSize);
        public int Width => Content.Res.Resources.System.DisplayMetrics.WidthPixels;
        public int Height => Content.Res.Resources.System.DisplayMetrics.HeightPixels;
    }


    public class Window : Java.Lang.Object
    {
        readonly Context context;
        View decor;
        public Window(Context context) { this.context = context; }
        public Context Context => context;
        public View DecorView => decor ??= new FrameLayoutDecor(context);
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        public int StatusBarColor { get; private set; }
        public int NavigationBarColor { get; private set; }
        public View CurrentFocus => DecorView.FindFocus();
        public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        public void SetBackgroundDrawable(Drawable d) => DecorView.Background = d;
        public void SetDecorFitsSystemWindows(bool decorFitsSystemWindows) { }
        public View FindViewById(int id) => DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);

        sealed class FrameLayoutDecor : ViewGroup
        {
            public FrameLayoutDecor(Context c) : base(c)
            {
                AddView(new ViewGroupContent(c) { Id = Android.Resource.Id.Content }, new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
                DispatchAttached(true);
            }
        }
        sealed class ViewGroupContent : Widget.FrameLayout { public ViewGroupContent(Context c) : base(c) { } }
    }


    public class WindowInsets : Java.Lang.Object
    {
        public bool IsVisible(int typeMask) => false;
        public Insets GetInsets(int typeMask) => Insets.None;
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public int ThemeResId { get; private set; }
        public virtual void SetTheme(int resid) => ThemeResId = resid;
        Content.Res.Resources overrideResources;
        public virtual void ApplyOverrideConfiguration(Content.Res.Configuration overrideConfiguration) => overrideResources = new Content.Res.Resources(overrideConfiguration);
        public override Content.Res.Resources Resources => overrideResources ?? base.Resources;
    }

    public abstract class OrientationEventListener : Java.Lang.Object
    {
        protected OrientationEventListener(Context context) { }
        public bool Enabled { get; private set; }
        public virtual void Enable() => Enabled = true;
        public abstract void OnOrientationChanged(int orientation);
    }

    public class ScaleGestureDetector : Java.Lang.Object
    {
        readonly IOnScaleGestureListener listener;
        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { this.listener = listener; }
        public float ScaleFactor { get; private set; } = 1f;
        public float FocusX { get; private set; }
        public float FocusY { get; private set; }
        public bool OnTouchEvent(MotionEvent e) { FocusX = e.GetX(); FocusY = e.GetY(); return true; }
        public interface IOnScaleGestureListener : IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);
            bool OnScaleBegin(ScaleGestureDetector detector);
            void OnScaleEnd(ScaleGestureDetector detector);
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        MotionEvent down;
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }
        public bool IsLongpressEnabled { get; set; } = true;
        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down: down = MotionEvent.Obtain(e); return listener.OnDown(e);
                case MotionEventActions.Move: return down != null && listener.OnScroll(down, e, down.GetX() - e.GetX(), down.GetY() - e.GetY());
                case MotionEventActions.Up:
                    var d = down; down = null;
                    if (d != null && Math.Abs(d.GetX() - e.GetX()) < 10 && Math.Abs(d.GetY() - e.GetY()) < 10)
                        return (listener as IOnDoubleTapListener)?.OnSingleTapConfirmed(e) == true | listener.OnSingleTapUp(e);
                    return d != null && listener.OnFling(d, e, 0, 0);
            }
            return false;
        }
        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
        public interface IOnDoubleTapListener : IJavaObject
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }
    }
}
