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
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1, LockModeLockedOpen = 2;
        readonly HashSet<int> _open = new HashSet<int>();
        readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;
        public int DrawerLockMode { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);
        public void RemoveDrawerListener(IDrawerListener listener) => _listeners.Remove(listener);
        public void SetDrawerLockMode(int lockMode) => DrawerLockMode = lockMode;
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

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public const int ParentId = 0, Unset = -1;
            public LayoutParams(int width, int height) : base(width, height) { }
            public int TopToTop { get; set; } = Unset;
            public int BottomToBottom { get; set; } = Unset;
            public int StartToStart { get; set; } = Unset;
            public int EndToEnd { get; set; } = Unset;
            public int LeftToLeft { get; set; } = Unset;
            public int RightToRight { get; set; } = Unset;
            public int TopToBottom { get; set; } = Unset;
            public int BottomToTop { get; set; } = Unset;
        }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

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
