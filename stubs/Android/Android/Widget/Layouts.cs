// Stand-in for Mono.Android's Android.Widget layouts and simple views: frame/linear/relative/table layouts, scroll views, image views, progress, toast, popup.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => Orientation == Orientation.Horizontal ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            bool v = Orientation == Orientation.Vertical;
            int along = 0, across = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                if (c.Visibility == ViewStates.Gone) continue;
                MeasureChildWithMargins(c, widthMeasureSpec, v ? 0 : along, heightMeasureSpec, v ? along : 0);
                var m = c.LayoutParameters as MarginLayoutParams;
                int cw = c.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0), ch = c.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0);
                along += v ? ch : cw;
                across = Math.Max(across, v ? cw : ch);
            }
            int w = (v ? across : along) + PaddingLeft + PaddingRight, h = (v ? along : across) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(ResolveSize(Math.Max(w, MinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(h, MinimumHeight), heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            bool v = Orientation == Orientation.Vertical;
            int pos = v ? PaddingTop : PaddingLeft;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                if (c.Visibility == ViewStates.Gone) continue;
                var m = c.LayoutParameters as MarginLayoutParams;
                int x = v ? PaddingLeft + (m?.LeftMargin ?? 0) : pos + (m?.LeftMargin ?? 0);
                int y = v ? pos + (m?.TopMargin ?? 0) : PaddingTop + (m?.TopMargin ?? 0);
                c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
                pos = v ? y + c.MeasuredHeight + (m?.BottomMargin ?? 0) : x + c.MeasuredWidth + (m?.RightMargin ?? 0);
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (float.TryParse(attrs?.GetAttributeValue(null, "layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var w)) Weight = w;
            }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }


    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            readonly int[] rules = new int[22];
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams r) Array.Copy(r.rules, rules, rules.Length); }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => rules[(int)verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => rules[(int)verb] = subject;
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams() : base(MatchParent, WrapContent) { }
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
            public LayoutParams(int column) : base(MatchParent, WrapContent) { Column = column; }
            public int Column { get; set; } = -1;
            public int Span { get; set; } = 1;
        }
    }



    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public void SmoothScrollBy(int dx, int dy) => ScrollTo(ScrollX + dx, ScrollY + dy);
        public bool FullScroll(FocusSearchDirection direction) { ScrollTo(0, direction == FocusSearchDirection.Down ? Math.Max(0, (GetChildAt(0)?.Height ?? 0) - Height) : 0); return true; }
        public override bool CanScrollVertically(int direction) => direction < 0 ? ScrollY > 0 : ScrollY < (GetChildAt(0)?.Height ?? 0) - Height;
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public void SmoothScrollBy(int dx, int dy) => ScrollTo(ScrollX + dx, ScrollY + dy);
        public bool FullScroll(FocusSearchDirection direction) { ScrollTo(direction == FocusSearchDirection.Right ? Math.Max(0, (GetChildAt(0)?.Width ?? 0) - Width) : 0, 0); return true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Drawable Drawable { get; private set; }
        public int ImageResource { get; private set; }
        public virtual void SetImageResource(int resId) { ImageResource = resId; Drawable = resId == 0 ? null : Resources.GetDrawable(resId); }
        public virtual void SetImageDrawable(Drawable drawable) { ImageResource = 0; Drawable = drawable; }
        public virtual void SetImageBitmap(Bitmap bm) { ImageResource = 0; Drawable = bm == null ? null : new BitmapDrawable(Resources, bm); }
        public virtual void SetImageURI(Android.Net.Uri uri) => Drawable = uri == null ? null : Drawable.CreateFromPath(uri.Path);
        public virtual void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        ScaleType scaleType = ScaleType.FitCenter;
        public bool AdjustViewBounds { get; set; }
        public void SetAdjustViewBounds(bool adjust) => AdjustViewBounds = adjust;
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(int color, PorterDuff.Mode mode) => SetColorFilter(new Color(color), mode);
        public void ClearColorFilter() => ColorFilter = null;
        public int ImageAlpha { get; set; } = 255;
        public void SetMaxHeight(int maxHeight) { }
        public void SetMaxWidth(int maxWidth) { }
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(ResolveSize(Math.Max(MinimumWidth, Math.Max(0, Drawable?.IntrinsicWidth ?? 0) + PaddingLeft + PaddingRight), widthMeasureSpec),
                ResolveSize(Math.Max(MinimumHeight, Math.Max(0, Drawable?.IntrinsicHeight ?? 0) + PaddingTop + PaddingBottom), heightMeasureSpec));
        protected override void OnDraw(Canvas canvas) { if (Drawable != null) { Drawable.SetBounds(PaddingLeft, PaddingTop, Width - PaddingRight, Height - PaddingBottom); Drawable.Draw(canvas); } }

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");
            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
            public static ScaleType FitStart { get; } = new ScaleType("FIT_START");
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType Center { get; } = new ScaleType("CENTER");
            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");
            public override string ToString() => name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        int progress;
        public virtual int Progress { get => progress; set => progress = Math.Max(Min, Math.Min(Max, value)); }
        public int Max { get; set; } = 100;
        public int Min { get; set; }
    }




    public class Toast : Java.Lang.Object
    {
        public static event Action<Toast> Shown;
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { Text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public void SetText(string s) => Text = s;
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public void Show() => Shown?.Invoke(this);
        public void Cancel() { }
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow() { }
        public PopupWindow(Context context) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; Width = width; Height = height; Focusable = focusable; }
        public PopupWindow(int width, int height) { Width = width; Height = height; }
        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool IsShowing { get; private set; }
        public float Elevation { get; set; }
        public View Anchor { get; private set; }
        public event EventHandler DismissEvent;
        public void SetBackgroundDrawable(Drawable background) { }
        public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
        public void ShowAsDropDown(View anchor, int xoff, int yoff) { Anchor = anchor; Show(); }
        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) => ShowAsDropDown(anchor, xoff, yoff);
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) { Anchor = parent; Show(); }
        void Show() { IsShowing = true; ContentView?.DispatchAttached(true); Shown?.Invoke(this); }
        /// <summary>Raised as a popup shows, so the host can report it as it does dialogs.</summary>
        public static event Action<PopupWindow> Shown;
        public void Update(int width, int height) { Width = width; Height = height; }
        public void Dismiss() { if (!IsShowing) return; IsShowing = false; ContentView?.DispatchAttached(false); DismissEvent?.Invoke(this, EventArgs.Empty); }
    }
}

