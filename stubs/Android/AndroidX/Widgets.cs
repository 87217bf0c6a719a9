// Stand-in for the AndroidX widget libraries (ViewPager, ViewPager2, DrawerLayout, ConstraintLayout, CoordinatorLayout, CardView, SwipeRefreshLayout): plain view groups keeping their state.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        internal event Action Changed;

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.IllegalStateException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.IllegalStateException("Required method destroyItem was not overridden");
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
        PagerAdapter _adapter;
        int _current;
        readonly Dictionary<int, Java.Lang.Object> _items = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int OffscreenPageLimit { get; set; } = 1;
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.Changed -= Populate;
                    foreach (var (position, item) in _items.ToList()) _adapter.DestroyItem(this, position, item);
                    _items.Clear();
                }
                _adapter = value;
                _current = 0;
                if (_adapter != null) _adapter.Changed += Populate;
                Populate();
            }
        }

        public int CurrentItem
        {
            get => _current;
            set => SetCurrentItem(value, true);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count == 0) return;
            item = Math.Clamp(item, 0, _adapter.Count - 1);
            var changed = item != _current;
            _current = item;
            Populate();
            if (!changed) return;
            foreach (var l in _listeners.ToList())
            {
                l.OnPageScrolled(item, 0, 0);
                l.OnPageSelected(item);
                l.OnPageScrollStateChanged(ScrollStateIdle);
            }
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(item, 0, 0));
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);
        public void ClearOnPageChangeListeners() => _listeners.Clear();

        void Populate()
        {
            if (_adapter == null) return;
            foreach (var (position, item) in _items.ToList())
            {
                var newPosition = _adapter.GetItemPosition(item);
                if (newPosition == PagerAdapter.PositionNone || position >= _adapter.Count || Math.Abs(position - _current) > OffscreenPageLimit)
                {
                    _items.Remove(position);
                    _adapter.DestroyItem(this, position, item);
                }
            }
            for (int i = Math.Max(0, _current - OffscreenPageLimit); i <= Math.Min(_adapter.Count - 1, _current + OffscreenPageLimit); i++)
                if (!_items.ContainsKey(i)) _items[i] = _adapter.InstantiateItem(this, i);
            if (_items.TryGetValue(_current, out var primary)) _adapter.SetPrimaryItem(this, _current, primary);
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) => Position = position;
            public int Position { get; }
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels)
            {
                Position = position;
                PositionOffset = positionOffset;
                PositionOffsetPixels = positionOffsetPixels;
            }

            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state) => State = state;
            public int State { get; }
        }
    }
}

namespace AndroidX.ViewPager2.Widget
{
    using AndroidX.RecyclerView.Widget;

    public sealed class ViewPager2 : ViewGroup
    {
        readonly RecyclerView _recycler;
        readonly List<OnPageChangeCallback> _callbacks = new List<OnPageChangeCallback>();
        int _current;

        public ViewPager2(Context context) : this(context, null) { }

        public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _recycler = new RecyclerView(context);
            _recycler.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false));
            AddView(_recycler);
        }

        public int OffscreenPageLimit { get; set; } = -1;
        public int Orientation { get; set; }

        public RecyclerView.Adapter Adapter
        {
            get => _recycler.GetAdapter();
            set
            {
                _recycler.SetAdapter(value);
                _current = 0;
            }
        }

        public int CurrentItem
        {
            get => _current;
            set => SetCurrentItem(value, true);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = Adapter?.ItemCount ?? 0;
            if (count == 0) return;
            item = Math.Clamp(item, 0, count - 1);
            if (item == _current) return;
            _current = item;
            _recycler.ScrollToPosition(item);
            foreach (var c in _callbacks.ToList())
            {
                c.OnPageScrolled(item, 0, 0);
                c.OnPageSelected(item);
                c.OnPageScrollStateChanged(0);
            }
        }

        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Add(callback);
        public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Remove(callback);
        public void SetPageTransformer(IPageTransformer transformer) => PageTransformer = transformer;
        public IPageTransformer PageTransformer { get; private set; }

        public abstract class OnPageChangeCallback : Java.Lang.Object
        {
            public virtual void OnPageScrollStateChanged(int state) { }
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
        }

        public interface IPageTransformer : IJavaObject
        {
            void TransformPage(View page, float position);
        }
    }

    public sealed class MarginPageTransformer : Java.Lang.Object, ViewPager2.IPageTransformer
    {
        readonly int _margin;
        public MarginPageTransformer(int marginPx) => _margin = marginPx;
        public void TransformPage(View page, float position) => page.TranslationX = -_margin * position;
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1, LockModeLockedOpen = 2, StateIdle = 0, StateDragging = 1, StateSettling = 2;
        readonly HashSet<int> _open = new HashSet<int>();
        readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;
        public event EventHandler<DrawerStateChangedEventArgs> DrawerStateChanged;
        public int DrawerLockMode { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);
        public void RemoveDrawerListener(IDrawerListener listener) => _listeners.Remove(listener);
        public void SetDrawerLockMode(int lockMode) => DrawerLockMode = lockMode;
        public void SetDrawerLockMode(int lockMode, int edgeGravity) => DrawerLockMode = lockMode;
        public bool IsDrawerOpen(int gravity) => _open.Contains(gravity);
        public bool IsDrawerOpen(View drawer) => _open.Count > 0;
        public void OpenDrawer(int gravity) => Set(gravity, true);
        public void OpenDrawer(int gravity, bool animate) => Set(gravity, true);
        public void CloseDrawer(int gravity) => Set(gravity, false);
        public void CloseDrawer(int gravity, bool animate) => Set(gravity, false);
        public void CloseDrawers() { foreach (var g in _open.ToList()) Set(g, false); }

        void Set(int gravity, bool open)
        {
            if (!(open ? _open.Add(gravity) : _open.Remove(gravity))) return;
            foreach (var l in _listeners.ToList())
                if (open) l.OnDrawerOpened(this); else l.OnDrawerClosed(this);
            if (open) DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(this));
            else DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(this));
            foreach (var l in _listeners.ToList()) l.OnDrawerStateChanged(StateIdle);
            DrawerStateChanged?.Invoke(this, new DrawerStateChangedEventArgs(StateIdle));
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView) => DrawerView = drawerView;
            public View DrawerView { get; }
        }

        public class DrawerStateChangedEventArgs : EventArgs
        {
            public DrawerStateChangedEventArgs(int newState) => NewState = newState;
            public int NewState { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView) => DrawerView = drawerView;
            public View DrawerView { get; }
        }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public const int ParentId = 0, Unset = -1, MatchConstraint = 0, ChainSpread = 0, ChainSpreadInside = 1, ChainPacked = 2;
            public int MatchConstraintMaxWidth;
            internal static readonly string[] Anchors = { "Left_toLeftOf", "Left_toRightOf", "Right_toLeftOf", "Right_toRightOf", "Top_toTopOf", "Top_toBottomOf", "Bottom_toTopOf", "Bottom_toBottomOf", "Start_toEndOf", "Start_toStartOf", "End_toStartOf", "End_toEndOf" };
            internal readonly int[] Links = Enumerable.Repeat(Unset, Anchors.Length).ToArray();

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                for (int i = 0; i < Anchors.Length; i++)
                    if (attrs?.GetAttributeValue(null, "layout_constraint" + Anchors[i]) is string v) Links[i] = v == "parent" ? ParentId : LayoutInflater.ResolveId(v);
                HorizontalBias = attrs?.GetAttributeFloatValue(null, "layout_constraintHorizontal_bias", 0.5f) ?? 0.5f;
                VerticalBias = attrs?.GetAttributeFloatValue(null, "layout_constraintVertical_bias", 0.5f) ?? 0.5f;
                DimensionRatio = attrs?.GetAttributeValue(null, "layout_constraintDimensionRatio");
                GuidePercent = attrs?.GetAttributeFloatValue(null, "layout_constraintGuide_percent", -1f) ?? -1f;
            }

            public int LeftToLeft { get => Links[0]; set => Links[0] = value; }
            public int RightToRight { get => Links[3]; set => Links[3] = value; }
            public int TopToTop { get => Links[4]; set => Links[4] = value; }
            public int TopToBottom { get => Links[5]; set => Links[5] = value; }
            public int BottomToTop { get => Links[6]; set => Links[6] = value; }
            public int BottomToBottom { get => Links[7]; set => Links[7] = value; }
            public int StartToEnd { get => Links[8]; set => Links[8] = value; }
            public int StartToStart { get => Links[9]; set => Links[9] = value; }
            public int EndToStart { get => Links[10]; set => Links[10] = value; }
            public int EndToEnd { get => Links[11]; set => Links[11] = value; }
            public float HorizontalBias { get; set; } = 0.5f;
            public float VerticalBias { get; set; } = 0.5f;
            public string DimensionRatio { get; set; }
            public float GuidePercent { get; set; } = -1f;
            public int HorizontalChainStyle { get; set; }
            public int VerticalChainStyle { get; set; }
            public int MatchConstraintDefaultHeight { get; set; }
        }
    }

    public class Guideline : View
    {
        public Guideline(Context context) : base(context) { }
        public Guideline(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetGuidelinePercent(float ratio) { if (LayoutParameters is ConstraintLayout.LayoutParams lp) lp.GuidePercent = ratio; }
    }

    public class ConstraintSet : Java.Lang.Object
    {
        public const int ParentId = 0, Unset = -1, MatchConstraint = 0, WrapContent = -2, MatchConstraintWrap = 1, MatchConstraintSpread = 0;
        public const int Left = 1, Right = 2, Top = 3, Bottom = 4, Baseline = 5, Start = 6, End = 7;
        readonly Dictionary<int, Constraint> _constraints = new Dictionary<int, Constraint>();

        sealed class Constraint
        {
            public int[] Links = Enumerable.Repeat(Unset, ConstraintLayout.LayoutParams.Anchors.Length).ToArray();
            public int[] Margins = new int[8];
            public int Width = WrapContent, Height = WrapContent, DefaultHeight;
            public ViewStates Visibility = ViewStates.Visible;
            public float HorizontalBias = 0.5f, VerticalBias = 0.5f, GuidePercent = -1f;
        }

        Constraint Get(int id) => _constraints.TryGetValue(id, out var c) ? c : _constraints[id] = new Constraint();

        public void Clone(ConstraintLayout layout)
        {
            _constraints.Clear();
            for (int i = 0; i < layout.ChildCount; i++)
            {
                var child = layout.GetChildAt(i);
                var c = Get(child.Id);
                c.Visibility = child.Visibility;
                if (child.LayoutParameters is ViewGroup.LayoutParams p) (c.Width, c.Height) = (p.Width, p.Height);
                if (child.LayoutParameters is ViewGroup.MarginLayoutParams m) (c.Margins[Left], c.Margins[Top], c.Margins[Right], c.Margins[Bottom]) = (m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                if (child.LayoutParameters is ConstraintLayout.LayoutParams lp)
                {
                    c.Links = (int[])lp.Links.Clone();
                    (c.HorizontalBias, c.VerticalBias, c.GuidePercent, c.DefaultHeight) = (lp.HorizontalBias, lp.VerticalBias, lp.GuidePercent, lp.MatchConstraintDefaultHeight);
                }
            }
        }

        static int Index(int side, int otherSide) => (side, otherSide) switch
        {
            (Left, Left) => 0, (Left, _) => 1, (Right, Left) => 2, (Right, _) => 3,
            (Top, Top) => 4, (Top, _) => 5, (Bottom, Top) => 6, (Bottom, _) => 7,
            (Start, End) => 8, (Start, _) => 9, (End, Start) => 10, _ => 11,
        };

        static IEnumerable<int> Sides(int side) => side switch { Left => new[] { 0, 1 }, Right => new[] { 2, 3 }, Top => new[] { 4, 5 }, Bottom => new[] { 6, 7 }, Start => new[] { 8, 9 }, End => new[] { 10, 11 }, _ => Array.Empty<int>() };

        public void Connect(int startId, int startSide, int endId, int endSide) => Connect(startId, startSide, endId, endSide, 0);

        public void Connect(int startId, int startSide, int endId, int endSide, int margin)
        {
            var c = Get(startId);
            foreach (var i in Sides(startSide)) c.Links[i] = Unset;
            c.Links[Index(startSide, endSide)] = endId;
            c.Margins[startSide] = margin;
        }

        public void Clear(int viewId) => _constraints.Remove(viewId);

        public void Clear(int viewId, int anchor)
        {
            var c = Get(viewId);
            foreach (var i in Sides(anchor)) c.Links[i] = Unset;
            c.Margins[anchor] = 0;
        }

        public void ConstrainWidth(int viewId, int width) => Get(viewId).Width = width;
        public void ConstrainHeight(int viewId, int height) => Get(viewId).Height = height;
        public void ConstrainDefaultHeight(int viewId, int height) => Get(viewId).DefaultHeight = height;
        public void SetVisibility(int viewId, int visibility) => Get(viewId).Visibility = (ViewStates)visibility;
        public void SetGuidelinePercent(int guidelineId, float ratio) => Get(guidelineId).GuidePercent = ratio;
        public void SetHorizontalBias(int viewId, float bias) => Get(viewId).HorizontalBias = bias;

        public void RemoveFromVerticalChain(int viewId)
        {
            var c = Get(viewId);
            foreach (var i in Sides(Top).Concat(Sides(Bottom))) c.Links[i] = Unset;
        }

        public void RemoveFromHorizontalChain(int viewId)
        {
            var c = Get(viewId);
            foreach (var i in Sides(Left).Concat(Sides(Right)).Concat(Sides(Start)).Concat(Sides(End))) c.Links[i] = Unset;
        }

        public void ApplyTo(ConstraintLayout layout)
        {
            for (int i = 0; i < layout.ChildCount; i++)
            {
                var child = layout.GetChildAt(i);
                if (!_constraints.TryGetValue(child.Id, out var c)) continue;
                var lp = new ConstraintLayout.LayoutParams(c.Width, c.Height)
                {
                    HorizontalBias = c.HorizontalBias,
                    VerticalBias = c.VerticalBias,
                    GuidePercent = c.GuidePercent,
                    MatchConstraintDefaultHeight = c.DefaultHeight,
                    LeftMargin = c.Margins[Left] + c.Margins[Start],
                    TopMargin = c.Margins[Top],
                    RightMargin = c.Margins[Right] + c.Margins[End],
                    BottomMargin = c.Margins[Bottom],
                };
                c.Links.CopyTo(lp.Links, 0);
                child.LayoutParameters = lp;
                child.Visibility = c.Visibility;
            }
            layout.RequestLayout();
        }
    }
    /// <summary>Shows or hides the views its constraint_referenced_ids name, with itself.</summary>
    public class Group : View
    {
        readonly string[] referencedIds = Array.Empty<string>();
        public Group(Context context) : base(context) { }
        public Group(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            referencedIds = (attrs?.GetAttributeValue(null, "constraint_referenced_ids") ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        public override ViewStates Visibility
        {
            get => base.Visibility;
            set
            {
                base.Visibility = value;
                if (Parent is not ViewGroup parent) return;
                foreach (var id in referencedIds)
                    if (parent.FindViewById(Android.Content.Res.Resources.IdOf("id", id)) is View view) view.Visibility = value;
            }
        }
    }
}


namespace AndroidX.ConstraintLayout.Helper.Widget
{
    public class Flow : View
    {
        public Flow(Context context) : base(context) { }
        public Flow(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
            public virtual bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            protected virtual void LayoutChild(CoordinatorLayout parent, Java.Lang.Object child, int layoutDirection) { }
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public Behavior Behavior { get; set; }
        }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public float Radius { get; set; }
        public float CardElevation { get; set; }
        public void SetCardBackgroundColor(Android.Graphics.Color color) => SetBackgroundColor(color);
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Refreshing { get; set; }
        public event EventHandler Refresh;

        public void PerformRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
