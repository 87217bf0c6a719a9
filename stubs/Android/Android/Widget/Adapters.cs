// Stand-in for Mono.Android's Android.Widget adapters and adapter views: BaseAdapter, ArrayAdapter, expandable lists, ListView, Spinner.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }
    public interface IListAdapter : IAdapter { bool AreAllItemsEnabled(); bool IsEnabled(int position); }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToArray()) o.OnInvalidated(); }
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object ?? (this[position] is object o ? new Java.Lang.String(o.ToString()) : null);
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected readonly Context context;
        protected readonly int resource;
        readonly System.Collections.IList objects;
        public ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; }
        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource) { this.objects = objects; }
        public Context Context => context;
        public int DropDownViewResource { get; private set; }
        public override int Count => objects?.Count ?? 0;
        public override Java.Lang.Object GetItem(int position) => objects?[position] is object o ? o as Java.Lang.Object ?? new Java.Lang.String(o.ToString()) : null;
        public override long GetItemId(int position) => position;
        protected virtual string TextOf(int position) => GetItem(position)?.ToString();
        public override View GetView(int position, View convertView, ViewGroup parent) => Bind(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Bind(position, convertView, parent, DropDownViewResource != 0 ? DropDownViewResource : resource);
        View Bind(int position, View convertView, ViewGroup parent, int layout)
        {
            View v = convertView;
            if (v == null)
            {
                try { v = LayoutInflater.From(context).Inflate(layout, parent, false); }
                catch (Content.Res.Resources.NotFoundException) { v = new TextView(context) { Id = Android.Resource.Id.Text1 }; }
            }
            var tv = v as TextView ?? v.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (tv != null) tv.Text = TextOf(position);
            return v;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        readonly List<T> items;
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { items = new List<T>(); }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId) { items = new List<T>(objects); }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId) { items = new List<T>(objects); }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource) { items = new List<T>(objects); }
        public override int Count => items.Count;
        public new virtual T GetItem(int position) => items[position];
        public int GetPosition(T item) => items.IndexOf(item);
        protected override string TextOf(int position) => GetItem(position)?.ToString();
        public void Add(T item) { items.Add(item); NotifyDataSetChanged(); }
        public void AddAll(ICollection<T> collection) { items.AddRange(collection); NotifyDataSetChanged(); }
        public void Insert(T item, int index) { items.Insert(index, item); NotifyDataSetChanged(); }
        public void Remove(T item) { items.Remove(item); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        protected BaseExpandableListAdapter() { }
        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual bool IsEmpty => GroupCount == 0;
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void OnGroupCollapsed(int groupPosition) { }
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToArray()) o.OnInvalidated(); }
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int InvalidPosition = -1;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        IOnItemClickListener onItemClick;
        IOnItemSelectedListener onItemSelected;
        public IOnItemClickListener OnItemClickListener { get => onItemClick; set => onItemClick = value; }
        public void SetOnItemSelectedListener(IOnItemSelectedListener l) => onItemSelected = l;
        public View EmptyView { get; set; }
        public int SelectedItemPosition { get; private set; } = InvalidPosition;
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            onItemClick?.OnItemClick(this, view, position, id);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return onItemClick != null || ItemClick != null;
        }
        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            if (position < 0) { onItemSelected?.OnNothingSelected(this); NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this)); return; }
            onItemSelected?.OnItemSelected(this, GetChildAt(position), position, position);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, position));
        }
        public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }
        public class ItemClickEventArgs : EventArgs { public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; } }
        public class ItemSelectedEventArgs : ItemClickEventArgs { public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { } }
        public class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; } public AdapterView Parent { get; } }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        readonly Observer observer;
        protected AdapterView(Context context) : base(context) { observer = new Observer(this); }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }
        public virtual T Adapter
        {
            get => adapter;
            set { adapter?.UnregisterDataSetObserver(observer); adapter = value; adapter?.RegisterDataSetObserver(observer); Populate(); }
        }
        public int Count => adapter?.Count ?? 0;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? adapter.GetItem(SelectedItemPosition) : null;
        protected virtual void Populate()
        {
            var old = new List<View>();
            for (int i = 0; i < ChildCount; i++) old.Add(GetChildAt(i));
            RemoveAllViews();
            for (int i = 0; i < Count; i++)
            {
                var v = adapter.GetView(i, i < old.Count && adapter.ViewTypeCount == 1 ? old[i] : null, this);
                int pos = i;
                if (v.Parent is ViewGroup p) p.RemoveView(v);
                AddView(v);
                v.Click += (s, e) => { if (!(adapter is IListAdapter la) || la.IsEnabled(pos)) PerformItemClick(v, pos, adapter.GetItemId(pos)); };
            }
            if (EmptyView != null) EmptyView.Visibility = Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }
        sealed class Observer : DataSetObserver
        {
            readonly AdapterView<T> owner;
            public Observer(AdapterView<T> owner) { this.owner = owner; }
            public override void OnChanged() => owner.Populate();
            public override void OnInvalidated() => owner.Populate();
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ChoiceMode ChoiceMode { get; set; }
        readonly HashSet<int> checkedItems = new HashSet<int>();
        public int CheckedItemPosition { get { foreach (var i in checkedItems) return i; return InvalidPosition; } }
        public bool IsItemChecked(int position) => checkedItems.Contains(position);
        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.Single && value) checkedItems.Clear();
            if (value) checkedItems.Add(position); else checkedItems.Remove(position);
            if (GetChildAt(position) is ICheckable c) c.Checked = value;
        }
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode != ChoiceMode.None) SetItemChecked(position, ChoiceMode == ChoiceMode.Single || !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }
        public void SmoothScrollToPosition(int position) => SetSelection(position);
        public event EventHandler<ScrollEventArgs> Scroll;
        protected override void OnScrollChanged(int l, int t, int oldl, int oldt) { base.OnScrollChanged(l, t, oldl, oldt); Scroll?.Invoke(this, new ScrollEventArgs(this, 0, ChildCount, Count)); }
        public class ScrollEventArgs : EventArgs { public ScrollEventArgs(AbsListView v, int first, int count, int total) { View = v; FirstVisibleItem = first; VisibleItemCount = count; TotalItemCount = total; } public AbsListView View { get; } public int FirstVisibleItem { get; } public int VisibleItemCount { get; } public int TotalItemCount { get; } }
    }


    public class ListView : AbsListView
    {
        readonly List<View> headers = new List<View>(), footers = new List<View>();
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Graphics.Drawables.Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        public void AddHeaderView(View v) { headers.Add(v); Populate(); }
        public void AddFooterView(View v) { footers.Add(v); Populate(); }
        public void SetHeaderDividersEnabled(bool enabled) { }
        protected override void Populate()
        {
            base.Populate();
            for (int i = 0; i < headers.Count; i++) { if (headers[i].Parent is ViewGroup p) p.RemoveView(headers[i]); AddView(headers[i], i); }
            foreach (var f in footers) { if (f.Parent is ViewGroup p) p.RemoveView(f); AddView(f); }
        }
    }


    public class ExpandableListView : ListView
    {
        IExpandableListAdapter adapter;
        readonly HashSet<int> expanded = new HashSet<int>();
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SetAdapter(IExpandableListAdapter adapter)
        {
            this.adapter = adapter;
            if (adapter is BaseExpandableListAdapter b) b.RegisterDataSetObserver(new Refresh(this));
            Build();
        }
        public void SetGroupIndicator(Graphics.Drawables.Drawable groupIndicator) { }
        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);
        public bool ExpandGroup(int groupPosition) => ExpandGroup(groupPosition, false);
        public bool ExpandGroup(int groupPosition, bool animate)
        {
            if (!expanded.Add(groupPosition)) return false;
            (adapter as BaseExpandableListAdapter)?.OnGroupExpanded(groupPosition);
            GroupExpand?.Invoke(this, new GroupExpandEventArgs(groupPosition));
            Build();
            return true;
        }
        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition)) return false;
            (adapter as BaseExpandableListAdapter)?.OnGroupCollapsed(groupPosition);
            GroupCollapse?.Invoke(this, new GroupCollapseEventArgs(groupPosition));
            Build();
            return true;
        }
        public void PerformGroupClick(int groupPosition)
        {
            var e = new GroupClickEventArgs(this, null, groupPosition, groupPosition) { Handled = false };
            GroupClick?.Invoke(this, e);
            if (!e.Handled) { if (IsGroupExpanded(groupPosition)) CollapseGroup(groupPosition); else ExpandGroup(groupPosition); }
        }
        public void PerformChildClick(int groupPosition, int childPosition) => ChildClick?.Invoke(this, new ChildClickEventArgs(this, null, groupPosition, childPosition, childPosition));
        void Build()
        {
            RemoveAllViews();
            if (adapter == null) return;
            for (int g = 0; g < adapter.GroupCount; g++)
            {
                int gp = g;
                var gv = adapter.GetGroupView(g, expanded.Contains(g), null, this);
                gv.Click += (s, e) => PerformGroupClick(gp);
                AddView(gv);
                if (!expanded.Contains(g)) continue;
                int n = adapter.GetChildrenCount(g);
                for (int c = 0; c < n; c++)
                {
                    int cp = c;
                    var cv = adapter.GetChildView(g, c, c == n - 1, null, this);
                    cv.Click += (s, e) => PerformChildClick(gp, cp);
                    AddView(cv);
                }
            }
        }
        sealed class Refresh : DataSetObserver
        {
            readonly ExpandableListView owner;
            public Refresh(ExpandableListView owner) { this.owner = owner; }
            public override void OnChanged() => owner.Build();
        }
        public class GroupClickEventArgs : EventArgs { public GroupClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, long id) { Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; } public bool Handled { get; set; } = true; public ExpandableListView Parent { get; } public View ClickedView { get; } public int GroupPosition { get; } public long Id { get; } }
        public class ChildClickEventArgs : EventArgs { public ChildClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id) { Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; } public bool Handled { get; set; } = true; public ExpandableListView Parent { get; } public View ClickedView { get; } public int GroupPosition { get; } public int ChildPosition { get; } public long Id { get; } }
        public class GroupExpandEventArgs : EventArgs { public GroupExpandEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
        public class GroupCollapseEventArgs : EventArgs { public GroupCollapseEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
    }

    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Prompt { get; set; }
        protected override void Populate() { if (Count > 0 && SelectedItemPosition < 0) SetSelection(0); }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
