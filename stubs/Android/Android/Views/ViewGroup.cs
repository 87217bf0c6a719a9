// Stand-in for Mono.Android's Android.Views.ViewGroup: children, layout params, a frame-style measure/layout and subtree search.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }

    public partial class ViewGroup : View, IViewParent, IViewManager
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public bool ClipChildren { get; set; } = true;
        public bool ClipToPadding { get; set; } = true;
        public void SetClipChildren(bool clip) => ClipChildren = clip;
        public void SetClipToPadding(bool clip) => ClipToPadding = clip;
        public DescendantFocusability DescendantFocusability { get; set; }
        public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;
        public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
            child.parent = this;
            if (IsAttachedToWindow) child.DispatchAttached(true);
            OnViewAdded(child);
            ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
            RequestLayout();
        }
        public virtual void UpdateViewLayout(View view, LayoutParams @params) { view.LayoutParameters = @params; RequestLayout(); }
        public virtual void RemoveView(View view) { var i = children.IndexOf(view); if (i >= 0) RemoveViewAt(i); }
        public virtual void RemoveViewAt(int index)
        {
            var child = children[index];
            children.RemoveAt(index);
            child.parent = null;
            child.DispatchAttached(false);
            OnViewRemoved(child);
            ChildViewRemoved?.Invoke(this, new ChildViewRemovedEventArgs(this, child));
            RequestLayout();
        }
        public virtual void RemoveAllViews() { while (children.Count > 0) RemoveViewAt(children.Count - 1); }
        public void RemoveAllViewsInLayout() => RemoveAllViews();
        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);
        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        internal override View FindViewTraversal(int id, string name)
        {
            if (Matches(id, name)) return this;
            foreach (var c in children) { var v = c.FindViewTraversal(id, name); if (v != null) return v; }
            return null;
        }
        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            if (base.FindViewWithTagTraversal(tag) is View me) return me;
            foreach (var c in children) { var v = c.FindViewWithTagTraversal(tag); if (v != null) return v; }
            return null;
        }
        internal View FindFocusedChild() { foreach (var c in children) if (c.FindFocus() is View f) return f; return null; }

        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (!OnInterceptTouchEvent(e))
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    var c = children[i];
                    if (c.Visibility != ViewStates.Visible || e.GetX() < c.Left || e.GetX() >= c.Right || e.GetY() < c.Top || e.GetY() >= c.Bottom) continue;
                    var local = MotionEvent.Obtain(e.DownTime, e.EventTime, e.Action, e.GetX() - c.Left + ScrollX, e.GetY() - c.Top + ScrollY, 0);
                    if (c.DispatchTouchEvent(local)) return true;
                }
            return base.DispatchTouchEvent(e);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int w = 0, h = 0;
            foreach (var c in children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                MeasureChildWithMargins(c, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = c.LayoutParameters as MarginLayoutParams;
                w = Math.Max(w, c.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0));
                h = Math.Max(h, c.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0));
            }
            SetMeasuredDimension(ResolveSize(Math.Max(w + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(h + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var c in children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                var m = c.LayoutParameters as MarginLayoutParams;
                int x = PaddingLeft + (m?.LeftMargin ?? 0), y = PaddingTop + (m?.TopMargin ?? 0);
                c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
            }
        }
        protected void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec) => MeasureChildWithMargins(child, parentWidthMeasureSpec, 0, parentHeightMeasureSpec, 0);
        protected virtual void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var p = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            var m = p as MarginLayoutParams;
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin + m?.RightMargin ?? 0) + widthUsed, p.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin + m?.BottomMargin ?? 0) + heightUsed, p.Height));
        }
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var mode = MeasureSpec.GetMode(spec);
            int size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (mode == MeasureSpecMode.Unspecified) return MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            return MeasureSpec.MakeMeasureSpec(size, childDimension == LayoutParams.MatchParent ? mode : MeasureSpecMode.AtMost);
        }
        public override void RequestLayout() => base.RequestLayout();
        protected override void DispatchDraw(Graphics.Canvas canvas) { foreach (var c in children) if (c.Visibility == ViewStates.Visible) c.Draw(canvas); }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = Dim(attrs?.GetAttributeValue(null, "layout_width"));
                Height = Dim(attrs?.GetAttributeValue(null, "layout_height"));
            }
            internal static int Dim(string s) => s switch
            {
                null or "wrap_content" => WrapContent,
                "match_parent" or "fill_parent" => MatchParent,
                _ when s.StartsWith("@") => (int)Content.Res.Resources.ParseDimension(Content.Res.Resources.Lookup("dimen", s.Substring(s.IndexOf('/') + 1))?.Value ?? "0", Content.Res.Resources.System.DisplayMetrics),
                _ => (int)Content.Res.Resources.ParseDimension(s, Content.Res.Resources.System.DisplayMetrics),
            };
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs == null) return;
                var all = attrs.GetAttributeValue(null, "layout_margin");
                LeftMargin = RightMargin = TopMargin = BottomMargin = all == null ? 0 : Dim(all);
                int M(string n, int d) => attrs.GetAttributeValue(null, n) is string v ? Dim(v) : d;
                LeftMargin = M("layout_marginStart", M("layout_marginLeft", M("layout_marginHorizontal", LeftMargin)));
                RightMargin = M("layout_marginEnd", M("layout_marginRight", M("layout_marginHorizontal", RightMargin)));
                TopMargin = M("layout_marginTop", M("layout_marginVertical", TopMargin));
                BottomMargin = M("layout_marginBottom", M("layout_marginVertical", BottomMargin));
            }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
            public int MarginEnd { get => RightMargin; set => RightMargin = value; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }

        public class ChildViewAddedEventArgs : EventArgs { public ChildViewAddedEventArgs(View parent, View child) { Parent = parent; Child = child; } public View Parent { get; } public View Child { get; } }
        public class ChildViewRemovedEventArgs : EventArgs { public ChildViewRemovedEventArgs(View parent, View child) { Parent = parent; Child = child; } public View Parent { get; } public View Child { get; } }
    }

    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
    }
}
