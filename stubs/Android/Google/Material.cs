// Stand-in for Xamarin.Google.Android.Material: bottom navigation, app bar, buttons, bottom sheets as plain views.
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;

namespace Google.Android.Material.Navigation
{
    public abstract class NavigationBarView : FrameLayout
    {
        IOnItemSelectedListener _listener;
        int _selectedItemId;

        protected NavigationBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            MenuView = new BottomNavigation.BottomNavigationMenuView(context);
            AddView(MenuView);
        }

        internal BottomNavigation.BottomNavigationMenuView MenuView { get; }
        public IMenu Menu { get; } = new global::Android.Views.Menu();
        public event EventHandler<ItemReselectedEventArgs> ItemReselected;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public void SetOnItemSelectedListener(IOnItemSelectedListener listener) => _listener = listener;

        public int SelectedItemId
        {
            get => _selectedItemId;
            set
            {
                var item = Menu.FindItem(value);
                if (item != null) Select(item);
            }
        }

        public bool Select(IMenuItem item)
        {
            if (item.ItemId == _selectedItemId && item.IsChecked)
            {
                ItemReselected?.Invoke(this, new ItemReselectedEventArgs(item));
                return true;
            }
            var args = new ItemSelectedEventArgs(item);
            ItemSelected?.Invoke(this, args);
            if (!(_listener?.OnNavigationItemSelected(item) ?? true) && !args.Handled) return false;
            _selectedItemId = item.ItemId;
            for (int i = 0; i < Menu.Size(); i++) Menu.GetItem(i).SetChecked(Menu.GetItem(i) == item);
            return true;
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        public class ItemReselectedEventArgs : EventArgs
        {
            public ItemReselectedEventArgs(IMenuItem item) => Item = item;
            public IMenuItem Item { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(IMenuItem item) => Item = item;
            public IMenuItem Item { get; }
            public bool Handled { get; set; }
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    [Register("com/google/android/material/bottomnavigation/BottomNavigationView")]
    public class BottomNavigationView : Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : this(context, null) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, Menu);
            MenuView.Build(Menu);
        }
    }

    public class BottomNavigationMenuView : ViewGroup
    {
        public BottomNavigationMenuView(Context context) : base(context) { }

        internal void Build(IMenu menu)
        {
            RemoveAllViews();
            for (int i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                AddView(new BottomNavigationItemView(Context) { Id = item.ItemId });
            }
        }
    }

    public class BottomNavigationItemView : FrameLayout
    {
        public BottomNavigationItemView(Context context) : base(context) { }
    }
}

namespace Google.Android.Material.AppBar
{
    [Register("com/google/android/material/appbar/AppBarLayout")]
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : this(context, null) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) => Orientation = global::Android.Widget.Orientation.Vertical;

        public bool Expanded { get; private set; } = true;
        public void SetExpanded(bool expanded) => Expanded = expanded;
        public void SetExpanded(bool expanded, bool animate) => Expanded = expanded;

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public const int ScrollFlagNoScroll = 0, ScrollFlagScroll = 1, ScrollFlagExitUntilCollapsed = 2, ScrollFlagEnterAlways = 4, ScrollFlagEnterAlwaysCollapsed = 8, ScrollFlagSnap = 16;
            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs) { }
            public LayoutParams(int width, int height) : base(width, height) { }
            public int ScrollFlags { get; set; }
        }

        public class ScrollingViewBehavior : CoordinatorLayout.Behavior
        {
            public ScrollingViewBehavior() { }
            public ScrollingViewBehavior(Context context, IAttributeSet attrs) { }
        }
    }
}

namespace Google.Android.Material.Button
{
    [Register("com/google/android/material/button/MaterialButton")]
    public class MaterialButton : global::Android.Widget.Button
    {
        public MaterialButton(Context context) : base(context) { }
        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int StrokeWidth { get; set; }
        public ColorStateList StrokeColor { get; set; }
        public ColorStateList IconTint { get; set; }
        public int CornerRadius { get; set; }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    [Register("com/google/android/material/floatingactionbutton/FloatingActionButton")]
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthShort = -1, LengthLong = 0, LengthIndefinite = -2;
        Snackbar(View view, string text, int duration)
        {
            View = view;
            Text = text;
            Duration = duration;
        }

        public View View { get; }
        public string Text { get; }
        public int Duration { get; }
        public bool IsShown { get; private set; }
        public static event Action<Snackbar> Shown;
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);
        public void Show() { IsShown = true; Shown?.Invoke(this); }
        public void Dismiss() => IsShown = false;
    }
}

namespace Google.Android.Material.Badge
{
    public class BadgeDrawable : global::Android.Graphics.Drawables.Drawable
    {
        public int Number { get; set; }
        public bool Visible { get; set; } = true;
        public static BadgeDrawable Create(Context context) => new BadgeDrawable();
    }
}

namespace Google.Android.Material.Dialog
{
    public class MaterialAlertDialogBuilder : AndroidX.AppCompat.App.AlertDialog.Builder
    {
        public MaterialAlertDialogBuilder(Context context) : base(context) { }
        public MaterialAlertDialogBuilder(Context context, int overrideThemeResId) : base(context, overrideThemeResId) { }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
    }

    public class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
    }
}
