// Stand-in for Xamarin.AndroidX.RecyclerView (AndroidX.RecyclerView.Widget): a list view that creates and binds one holder per item when laid out.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int Horizontal = 0, Vertical = 1, NoPosition = -1, ScrollStateIdle = 0;
        Adapter _adapter;
        LayoutManager _layout;
        readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        RecycledViewPool _pool;
        readonly AdapterDataObserver _observer;
        int _scrollOffset;

        public RecyclerView(Context context) : this(context, null) { }
        public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => _observer = new LayoutObserver(this);
        public RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) => _observer = new LayoutObserver(this);

        public bool HasFixedSize { get; set; }
        public bool IsComputingLayout { get; private set; }
        public int ScrollState => ScrollStateIdle;
        public Adapter GetAdapter() => _adapter;
        public LayoutManager GetLayoutManager() => _layout;
        public RecycledViewPool GetRecycledViewPool() => _pool ??= new RecycledViewPool();
        public int ItemDecorationCount => _decorations.Count;
        public ItemDecoration GetItemDecorationAt(int index) => _decorations[index];

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.UnregisterAdapterDataObserver(_observer);
            _adapter?.OnDetachedFromRecyclerView(this);
            _adapter = adapter;
            _adapter?.RegisterAdapterDataObserver(_observer);
            _adapter?.OnAttachedToRecyclerView(this);
            LayOut();
        }

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            _layout?.SetRecyclerView(null);
            _layout = layout;
            _layout?.SetRecyclerView(this);
            LayOut();
        }

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);
        public void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);
        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);
        public void ClearOnScrollListeners() => _scrollListeners.Clear();
        public virtual void ScrollToPosition(int position) => ScrollTo(position);
        public virtual void SmoothScrollToPosition(int position) => _layout?.SmoothScrollToPosition(this, new State(), position);
        public int ComputeVerticalScrollOffset() => _holders.Take(FirstPosition).Sum(h => h.ItemView.Height);
        public int ComputeVerticalScrollExtent() => Height;
        public int ComputeVerticalScrollRange() => Enumerable.Range(0, ChildCount).Sum(i => GetChildAt(i).Height);
        public void StopScroll() { }
        public ItemAnimator GetItemAnimator() => _animator;
        public void SetItemAnimator(ItemAnimator animator) => _animator = animator;
        ItemAnimator _animator = new DefaultItemAnimator();
        public virtual void OnScrolled(int dx, int dy) { }

        internal int FirstPosition => _holders.Count == 0 ? NoPosition : System.Math.Min(_scrollOffset, _holders.Count - 1);

        internal void ScrollTo(int position)
        {
            if (position < 0 || position >= _holders.Count) return;
            var before = ComputeVerticalScrollOffset();
            _scrollOffset = position;
            var dy = ComputeVerticalScrollOffset() - before;
            OnScrolled(0, dy);
            foreach (var l in _scrollListeners.ToList()) l.OnScrolled(this, 0, dy);
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;
        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);
        public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;
        public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);

        internal IReadOnlyList<ViewHolder> Holders => _holders;

        // A frame's layout pass binds the rows from the adapter as it stands, as Android's does, so a list
        // whose items changed without a notification shows them as they are now.
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_adapter != null && _layout != null && !IsComputingLayout && _holders.Count != _adapter.ItemCount) LayOut();
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        internal void LayOut()
        {
            IsComputingLayout = true;
            try
            {
                foreach (var h in _holders)
                {
                    _adapter?.OnViewRecycled(h);
                    h.Position = NoPosition;
                }
                _holders.Clear();
                RemoveAllViews();
                if (_adapter == null || _layout == null) return;
                for (int i = 0; i < _adapter.ItemCount; i++) _holders.Add(Create(i));
                foreach (var h in _holders) _adapter.OnViewAttachedToWindow(h);
            }
            finally
            {
                IsComputingLayout = false;
            }
        }

        ViewHolder Create(int position)
        {
            var type = _adapter.GetItemViewType(position);
            var holder = _adapter.OnCreateViewHolder(this, type);
            holder.ItemViewType = type;
            holder.Bind(_adapter, position);
            if (holder.ItemView.Parent == null) AddView(holder.ItemView, position);
            return holder;
        }

        void Rebind(int start, int count)
        {
            IsComputingLayout = true;
            try
            {
                for (int i = start; i < start + count && i < _holders.Count; i++)
                {
                    if (_adapter.GetItemViewType(i) == _holders[i].ItemViewType)
                        _holders[i].Bind(_adapter, i);
                    else
                    {
                        RemoveView(_holders[i].ItemView);
                        _holders[i] = Create(i);
                    }
                }
            }
            finally
            {
                IsComputingLayout = false;
            }
        }

        sealed class LayoutObserver : AdapterDataObserver
        {
            readonly RecyclerView _view;
            public LayoutObserver(RecyclerView view) => _view = view;
            public override void OnChanged() => _view.LayOut();
            public override void OnItemRangeChanged(int positionStart, int itemCount) => _view.Rebind(positionStart, itemCount);
            public override void OnItemRangeInserted(int positionStart, int itemCount) => _view.LayOut();
            public override void OnItemRangeRemoved(int positionStart, int itemCount) => _view.LayOut();
            public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => _view.LayOut();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int Position = NoPosition;
            bool _recyclable = true;

            protected ViewHolder(View itemView) => ItemView = itemView ?? throw new IllegalArgumentException("itemView may not be null");
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public int BindingAdapterPosition => Position;
            public int AbsoluteAdapterPosition => Position;
            public Adapter BindingAdapter { get; private set; }
            public int ItemViewType { get; internal set; }
            public long ItemId { get; internal set; } = NoPosition;
            public bool IsRecyclable => _recyclable;
            public void SetIsRecyclable(bool recyclable) => _recyclable = recyclable;

            internal void Bind(Adapter adapter, int position)
            {
                Position = position;
                BindingAdapter = adapter;
                ItemId = adapter.HasStableIds ? adapter.GetItemId(position) : NoPosition;
                adapter.OnBindViewHolder(this, position, new List<Java.Lang.Object>());
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> _observers = new List<AdapterDataObserver>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public bool HasStableIds { get; set; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public void RegisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Add(observer);
            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Remove(observer);
            public bool HasObservers => _observers.Count > 0;

            void Each(Action<AdapterDataObserver> action)
            {
                foreach (var o in _observers.ToList()) action(o);
            }

            public void NotifyDataSetChanged() => Each(o => o.OnChanged());
            public void NotifyItemChanged(int position) => NotifyItemRangeChanged(position, 1);
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemRangeChanged(position, 1);
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Each(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => NotifyItemRangeChanged(positionStart, itemCount);
            public void NotifyItemInserted(int position) => NotifyItemRangeInserted(position, 1);
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(o => o.OnItemRangeInserted(positionStart, itemCount));
            public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(o => o.OnItemRangeRemoved(positionStart, itemCount));
            public void NotifyItemMoved(int fromPosition, int toPosition) => Each(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal RecyclerView View;
            internal void SetRecyclerView(RecyclerView view) => View = view;
            public int ItemCount => View?.GetAdapter()?.ItemCount ?? 0;
            public int ChildCount => View?.ChildCount ?? 0;
            public View GetChildAt(int index) => View?.GetChildAt(index);
            public View FindViewByPosition(int position) => View?.FindViewHolderForAdapterPosition(position)?.ItemView;
            public int GetPosition(View view) => View?.GetChildAdapterPosition(view) ?? NoPosition;
            public virtual bool SupportsPredictiveItemAnimations() => false;
            public virtual bool CanScrollVertically() => false;
            public virtual bool CanScrollHorizontally() => false;
            public virtual void ScrollToPosition(int position) => View?.ScrollTo(position);
            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) => recyclerView.ScrollTo(position);

            public void StartSmoothScroll(SmoothScroller smoothScroller)
            {
                smoothScroller.LayoutManager = this;
                View?.ScrollTo(smoothScroller.TargetPosition);
            }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public abstract class SmoothScroller : Java.Lang.Object
        {
            public int TargetPosition { get; set; } = NoPosition;
            public LayoutManager LayoutManager { get; internal set; }
        }

        public class State : Java.Lang.Object
        {
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public class RecycledViewPool : Java.Lang.Object
        {
            public void Clear() { }
        }

        public class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        public LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        public virtual PointF ComputeScrollVectorForPosition(int targetPosition) => Orientation == Horizontal ? new PointF(1, 0) : new PointF(0, 1);
        public int FindFirstVisibleItemPosition() => View?.FirstPosition ?? RecyclerView.NoPosition;
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
        public void ScrollToPositionWithOffset(int position, int offset) => ScrollToPosition(position);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : this(context, spanCount, Vertical, false) { }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) => SpanCount = spanCount;
        public GridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) => SpanCount = 1;
        public GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int SpanCount { get; set; }
        SpanSizeLookup _lookup = new DefaultSpanSizeLookup();
        public SpanSizeLookup GetSpanSizeLookup() => _lookup;
        public void SetSpanSizeLookup(SpanSizeLookup lookup) => _lookup = lookup ?? new DefaultSpanSizeLookup();

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }

        public sealed class DefaultSpanSizeLookup : SpanSizeLookup
        {
            public override int GetSpanSize(int position) => 1;
        }
    }

    public class LinearSmoothScroller : RecyclerView.SmoothScroller
    {
        public const int SnapToStart = -1, SnapToEnd = 1, SnapToAny = 0;
        public LinearSmoothScroller(Context context) { }
        protected virtual int VerticalSnapPreference => SnapToAny;
        protected virtual int HorizontalSnapPreference => SnapToAny;
        public virtual PointF ComputeScrollVectorForPosition(int targetPosition) => (LayoutManager as LinearLayoutManager)?.ComputeScrollVectorForPosition(targetPosition);
        protected virtual float CalculateSpeedPerPixel(DisplayMetrics displayMetrics) => 25f / (int)displayMetrics.DensityDpi;
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        public DividerItemDecoration(Context context, int orientation) => Orientation = orientation;
        public int Orientation { get; }
    }

    public class DiffUtil : Java.Lang.Object
    {
        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
        }

        public static DiffResult CalculateDiff(Callback cb) => new DiffResult(cb);

        public class DiffResult : Java.Lang.Object
        {
            readonly Callback _cb;
            internal DiffResult(Callback cb) => _cb = cb;

            public void DispatchUpdatesTo(RecyclerView.Adapter adapter)
            {
                if (_cb.OldListSize != _cb.NewListSize)
                {
                    adapter.NotifyDataSetChanged();
                    return;
                }
                for (int i = 0; i < _cb.NewListSize; i++)
                    if (!_cb.AreItemsTheSame(i, i) || !_cb.AreContentsTheSame(i, i)) adapter.NotifyItemChanged(i);
            }
        }
    }

    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Left = 4, Right = 8, Up = 1, Down = 2, ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        readonly Callback _callback;
        RecyclerView _view;

        public ItemTouchHelper(Callback callback) => _callback = callback;

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            _view?.RemoveItemDecoration(this);
            _view = recyclerView;
            _view?.AddItemDecoration(this);
        }

        // A row the user swipes off the list that way: the callback hears of it if it lets rows go that way.
        public void Swipe(RecyclerView.ViewHolder holder, int direction)
        {
            if ((_callback.GetMovementFlags(_view, holder) >> 8 & direction) != 0) _callback.OnSwiped(holder, direction);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => swipeFlags << 8 | dragFlags << 16 | (swipeFlags | dragFlags);
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
        }
    }
}
