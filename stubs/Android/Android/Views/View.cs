// Stand-in for Mono.Android's Android.Views.View: a plain view object that keeps what is set, measures, lays out and raises its events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum ImportantForAccessibility { Auto = 0, Yes = 1, No = 2, NoHideDescendants = 4 }
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
    public enum LayoutDirection { Ltr = 0, Rtl = 1, Inherit = 2, Locale = 3 }
    public enum TextDirection { Inherit = 0, FirstStrong = 1, AnyRtl = 2, Ltr = 3, Rtl = 4, Locale = 5 }
    public enum FocusSearchDirection { Up = 33, Down = 130, Left = 17, Right = 66, Forward = 2, Backward = 1 }
    public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public partial class View : Java.Lang.Object
    {
        static int nextId = 1;
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();
        ViewStates visibility;
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        IOnLongClickListener longClickListener;
        internal IViewParent parent;
        bool focused;
        ViewTreeObserver observer;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { Attributes = attrs; }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref nextId) | 0x1000000;

        public Context Context { get; }
        internal IAttributeSet Attributes { get; }
        public Resources Resources => Context?.Resources ?? Resources.System;
        int id = -1;
        public virtual int Id { get => id; set { id = value; IdName = null; } }
        internal string IdName { get; set; }
        public virtual ViewStates Visibility { get => visibility; set { if (visibility != value) { visibility = value; OnVisibilityChanged(this, value); RequestLayout(); } } }
        public virtual Java.Lang.Object Tag { get; set; }
        public Java.Lang.Object GetTag(int key) => tags.TryGetValue(key, out var v) ? v : null;
        public void SetTag(int key, Java.Lang.Object tag) => tags[key] = tag;
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent => parent;
        public View RootView { get { View v = this; while (v.parent is View p) v = p; return v; } }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Selected { get; set; }
        public virtual bool Activated { get; set; }
        public virtual bool Pressed { get; set; }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public bool IsFocused => focused;
        public virtual bool HasFocus => focused;
        public bool IsShown { get { for (View v = this; v != null; v = v.parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }
        public virtual float Alpha { get; set; } = 1f;
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public virtual float TranslationZ { get; set; }
        public virtual float ScaleX { get; set; } = 1f;
        public virtual float ScaleY { get; set; } = 1f;
        public virtual float Rotation { get; set; }
        public virtual float RotationY { get; set; }
        public virtual float Elevation { get; set; }
        public virtual float X { get => Left + TranslationX; set => TranslationX = value - Left; }
        public virtual float Y { get => Top + TranslationY; set => TranslationY = value - Top; }
        public virtual int Left { get; set; }
        public virtual int Top { get; set; }
        public virtual int Right { get; set; }
        public virtual int Bottom { get; set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public virtual int MinimumWidth { get; set; }
        public virtual int MinimumHeight { get; set; }
        public void SetMinimumWidth(int w) => MinimumWidth = w;
        public void SetMinimumHeight(int h) => MinimumHeight = h;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int PaddingStart => PaddingLeft;
        public int PaddingEnd => PaddingRight;
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; RequestLayout(); }
        public virtual void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);
        public virtual int ScrollX { get; set; }
        public virtual int ScrollY { get; set; }
        public virtual void ScrollTo(int x, int y) { int ox = ScrollX, oy = ScrollY; ScrollX = x; ScrollY = y; if (ox != x || oy != y) OnScrollChanged(x, y, ox, oy); }
        public virtual void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);
        public virtual bool CanScrollVertically(int direction) => false;
        public virtual bool CanScrollHorizontally(int direction) => false;
        public virtual Drawable Background { get; set; }
        public Drawable Foreground { get; set; }
        public Rect ClipBounds { get; set; }
        public bool SaveEnabled { get; set; } = true;
        public TextDirection TextDirection { get; set; }
        public virtual void SetBackground(Drawable background) => Background = background;
        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Resources.GetDrawable(resid);
        public virtual string ContentDescription { get; set; }
        public Java.Lang.ICharSequence ContentDescriptionFormatted { get => ContentDescription == null ? null : new Java.Lang.String(ContentDescription); set => ContentDescription = value?.ToString(); }
        public virtual ImportantForAccessibility ImportantForAccessibility { get; set; }
        AccessibilityDelegate accessibilityDelegate;
        public void SetAccessibilityDelegate(AccessibilityDelegate d) => accessibilityDelegate = d;
        public virtual bool PerformAccessibilityAction(Accessibility.Action action, Bundle arguments) => action == Accessibility.Action.Click && PerformClick();
        public virtual void AnnounceForAccessibility(Java.Lang.ICharSequence text) { }
        public string TransitionName { get; set; }
        public virtual bool ClipToOutline { get; set; }
        public ViewOutlineProvider OutlineProvider { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public virtual LayoutDirection LayoutDirection { get; set; }
        public virtual bool KeepScreenOn { get; set; }
        public virtual bool HapticFeedbackEnabled { get; set; } = true;
        public virtual bool HorizontalScrollBarEnabled { get; set; }
        public virtual bool NestedScrollingEnabled { get; set; }
        public virtual OverScrollMode OverScrollMode { get; set; }
        public LayerType LayerType { get; private set; }
        public void SetLayerType(LayerType type, Paint paint) => LayerType = type;
        public bool IsAttachedToWindow { get; private set; }
        public IBinder WindowToken => IsAttachedToWindow ? new Binder() : null;
        public Handler Handler => new Handler(Looper.MainLooper);
        public ViewTreeObserver ViewTreeObserver => parent is View p ? p.ViewTreeObserver : observer ??= new ViewTreeObserver();
        public Display Display => new Display();
        public Animations.Animation Animation { get; set; }
        public virtual bool IsLaidOut => Width > 0 || Height > 0;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public event EventHandler<HoverEventArgs> Hover;

        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public void SetOnLongClickListener(IOnLongClickListener l) { longClickListener = l; LongClickable = true; }

        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return clickListener != null || Click != null;
        }
        public bool CallOnClick() => PerformClick();
        public virtual bool PerformLongClick()
        {
            var e = new LongClickEventArgs(true);
            LongClick?.Invoke(this, e);
            return (longClickListener?.OnLongClick(this) ?? false) || (LongClick != null && e.Handled);
        }
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e)) return true;
            if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); if (a.Handled) return true; }
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && Clickable && e.Action == MotionEventActions.Up) { PerformClick(); return true; }
            return Clickable;
        }
        public virtual bool DispatchKeyEvent(KeyEvent e) { var a = new KeyEventArgs(true, e.KeyCode, e); KeyPress?.Invoke(this, a); return KeyPress != null && a.Handled; }

        public virtual bool RequestFocus() { if (!Focusable && !FocusableInTouchMode && !(this is ViewGroup)) return false; SetFocus(true); return true; }
        public bool RequestFocus(FocusSearchDirection direction) => RequestFocus();
        public virtual void ClearFocus() => SetFocus(false);
        public View FindFocus() => focused ? this : (this as ViewGroup)?.FindFocusedChild();
        void SetFocus(bool f)
        {
            if (focused == f) return;
            if (f && RootView.FindFocus() is View old && old != this) old.SetFocus(false);
            focused = f;
            OnFocusChanged(f, FocusSearchDirection.Forward, null);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(f));
        }
        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) { }

        public View FindViewById(int id) => FindViewTraversal(id, IdNameOf(id));
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        static string IdNameOf(int id) => Resources.TryGetName(id, out var kind, out var name) && kind == "Id" ? name : null;
        internal bool Matches(int id, string name) => name != null && IdName != null ? name == IdName : id == Id;
        internal virtual View FindViewTraversal(int id, string name) => Matches(id, name) ? this : null;
        public View FindViewWithTag(Java.Lang.Object tag) => FindViewWithTagTraversal(tag);
        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag != null && tag.Equals(Tag) ? this : null;

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        public static int GetDefaultSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        public static int ResolveSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) switch
        {
            MeasureSpecMode.Exactly => MeasureSpec.GetSize(measureSpec),
            MeasureSpecMode.AtMost => Math.Min(size, MeasureSpec.GetSize(measureSpec)),
            _ => size,
        };
        public void Layout(int l, int t, int r, int b)
        {
            int ol = Left, ot = Top, or = Right, ob = Bottom;
            bool changed = l != ol || t != ot || r != or || b != ob;
            Left = l; Top = t; Right = r; Bottom = b;
            if (changed && (r - l != or - ol || b - t != ob - ot)) OnSizeChanged(r - l, b - t, or - ol, ob - ot);
            OnLayout(changed, l, t, r, b);
            if (changed) LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, ol, ot, or, ob));
            if (parent == null) ViewTreeObserver.DispatchOnGlobalLayout();
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        public virtual void RequestLayout() => parent?.RequestLayout();
        public virtual void Invalidate() { }
        public void Invalidate(Rect dirty) => Invalidate();
        public void PostInvalidate() => Post(Invalidate);
        public virtual void Draw(Canvas canvas) { Background?.Draw(canvas); OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }
        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, l, t, oldl, oldt)); ViewTreeObserver.DispatchOnScrollChanged(); }
        public virtual void OnInitializeAccessibilityNodeInfo(Accessibility.AccessibilityNodeInfo info) { }

        internal void DispatchAttached(bool attached)
        {
            if (IsAttachedToWindow == attached) return;
            IsAttachedToWindow = attached;
            if (attached) { OnAttachedToWindow(); ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this)); }
            else { OnDetachedFromWindow(); ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this)); }
            if (this is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) g.GetChildAt(i).DispatchAttached(attached);
        }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();

        public bool Post(Action action) => Handler.Post(action);
        public bool Post(Java.Lang.IRunnable action) => Handler.Post(action);
        public bool PostDelayed(Action action, long delayMillis) => Handler.PostDelayed(action, delayMillis);
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => Handler.PostDelayed(action, delayMillis);
        public bool RemoveCallbacks(Action action) { Handler.RemoveCallbacks(action); return true; }
        public bool RemoveCallbacks(Java.Lang.IRunnable action) { Handler.RemoveCallbacks(action); return true; }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
        public void StartAnimation(Animations.Animation animation) { Animation = animation; animation?.Run(this); }
        public void ClearAnimation() { Animation?.Cancel(); Animation = null; }

        public void GetLocationOnScreen(int[] outLocation) => GetLocationInWindow(outLocation);
        public void GetLocationInWindow(int[] outLocation)
        {
            float x = 0, y = 0;
            for (View v = this; v != null; v = v.parent as View) { x += v.Left + v.TranslationX - (v == this ? 0 : v.ScrollX); y += v.Top + v.TranslationY - (v == this ? 0 : v.ScrollY); }
            outLocation[0] = (int)x; outLocation[1] = (int)y;
        }
        public void GetWindowVisibleDisplayFrame(Rect outRect) { var m = Resources.DisplayMetrics; outRect.Set(0, 0, m.WidthPixels, m.HeightPixels); }
        public bool GetLocalVisibleRect(Rect r) { r.Set(0, 0, Width, Height); return IsShown && Width > 0 && Height > 0; }
        public WindowInsets OnApplyWindowInsets(WindowInsets insets) => insets;
        public void SetOnApplyWindowInsetsListener(IOnApplyWindowInsetsListener l) { }
        public void BringToFront() { if (parent is ViewGroup g) { g.RemoveView(this); g.AddView(this); } }
        public void SetWillNotDraw(bool willNotDraw) { }
        public void SetScrollIndicators(int indicators) { }
        public float GetX() => X;
        public float GetY() => Y;
        public virtual InputMethods.IInputConnection OnCreateInputConnection(InputMethods.EditorInfo outAttrs) => null;
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);
        public int[] GetDrawableState()
        {
            var s = new List<int>();
            if (Enabled) s.Add(Android.Resource.Attribute.StateEnabled);
            if (Pressed) s.Add(Android.Resource.Attribute.StatePressed);
            if (Selected) s.Add(Android.Resource.Attribute.StateSelected);
            if (focused) s.Add(Android.Resource.Attribute.StateFocused);
            if (this is Widget.ICheckable c && c.Checked) s.Add(Android.Resource.Attribute.StateChecked);
            return s.ToArray();
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int)mode;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
        }

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnApplyWindowInsetsListener : IJavaObject { WindowInsets OnApplyWindowInsets(View v, WindowInsets insets); }

        public class AccessibilityDelegate : Java.Lang.Object
        {
            public virtual void OnInitializeAccessibilityNodeInfo(View host, Accessibility.AccessibilityNodeInfo info) { }
            public virtual bool PerformAccessibilityAction(View host, Accessibility.Action action, Bundle args) => false;
        }

        public class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public class TouchEventArgs : EventArgs { public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
        public class HoverEventArgs : EventArgs { public HoverEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public class KeyEventArgs : EventArgs { public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; } public bool Handled { get; set; } public Keycode KeyCode { get; } public KeyEvent Event { get; } }
        public class ViewAttachedToWindowEventArgs : EventArgs { public ViewAttachedToWindowEventArgs(View v) { AttachedView = v; } public View AttachedView { get; } }
        public class ViewDetachedFromWindowEventArgs : EventArgs { public ViewDetachedFromWindowEventArgs(View v) { DetachedView = v; } public View DetachedView { get; } }
        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(View v, int x, int y, int ox, int oy) { V = v; ScrollX = x; ScrollY = y; OldScrollX = ox; OldScrollY = oy; }
            public View V { get; } public int ScrollX { get; } public int ScrollY { get; } public int OldScrollX { get; } public int OldScrollY { get; }
        }
        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int l, int t, int r, int b, int ol, int ot, int or, int ob) { Left = l; Top = t; Right = r; Bottom = b; OldLeft = ol; OldTop = ot; OldRight = or; OldBottom = ob; }
            public int Left { get; } public int Top { get; } public int Right { get; } public int Bottom { get; }
            public int OldLeft { get; } public int OldTop { get; } public int OldRight { get; } public int OldBottom { get; }
        }
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = int.MinValue }

    public interface IBinder : IJavaObject { }
    public class Binder : Java.Lang.Object, IBinder { }

    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public static ViewOutlineProvider Background { get; } = new Simple();
        public static ViewOutlineProvider Bounds { get; } = new Simple();
        public abstract void GetOutline(View view, Outline outline);
        sealed class Simple : ViewOutlineProvider { public override void GetOutline(View view, Outline outline) => outline.SetRect(0, 0, view.Width, view.Height); }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;
        public event EventHandler ScrollChanged;
        public bool IsAlive => true;
        public void DispatchOnGlobalLayout() => GlobalLayout?.Invoke(this, EventArgs.Empty);
        public void DispatchOnScrollChanged() => ScrollChanged?.Invoke(this, EventArgs.Empty);
        public interface IOnGlobalLayoutListener : IJavaObject { void OnGlobalLayout(); }
        public interface IOnScrollChangedListener : IJavaObject { void OnScrollChanged(); }
        public void AddOnScrollChangedListener(IOnScrollChangedListener l) => ScrollChanged += (s, e) => l.OnScrollChanged();
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        internal ViewPropertyAnimator(View view) { this.view = view; }
        ViewPropertyAnimator Set(Action a) { a(); return this; }
        public ViewPropertyAnimator Alpha(float v) => Set(() => view.Alpha = v);
        public ViewPropertyAnimator TranslationX(float v) => Set(() => view.TranslationX = v);
        public ViewPropertyAnimator TranslationY(float v) => Set(() => view.TranslationY = v);
        public ViewPropertyAnimator TranslationZ(float v) => Set(() => view.TranslationZ = v);
        public ViewPropertyAnimator X(float v) => Set(() => view.X = v);
        public ViewPropertyAnimator Y(float v) => Set(() => view.Y = v);
        public ViewPropertyAnimator ScaleX(float v) => Set(() => view.ScaleX = v);
        public ViewPropertyAnimator ScaleY(float v) => Set(() => view.ScaleY = v);
        public ViewPropertyAnimator Rotation(float v) => Set(() => view.Rotation = v);
        public ViewPropertyAnimator RotationY(float v) => Set(() => view.RotationY = v);
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
        public ViewPropertyAnimator WithStartAction(Action a) => Set(a);
        public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable r) => Set(r.Run);
        public ViewPropertyAnimator WithEndAction(Action a) { view.Post(a); return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable r) { view.Post(r); return this; }
        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener l)
        {
            if (l != null) view.Post(() => { var a = new Android.Animation.ValueAnimator(); l.OnAnimationStart(a); l.OnAnimationEnd(a); });
            return this;
        }
        public void Start() { }
        public void Cancel() { }
    }
}
