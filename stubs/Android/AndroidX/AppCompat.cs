// Stand-in for Xamarin.AndroidX.AppCompat and Xamarin.AndroidX.Activity: AppCompatActivity, action bar, toolbar, dialogs and widgets.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Activity
{
    public class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity() { }
        public ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar _actionBar;

        public AppCompatActivity() { }
        public AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ActionBar SupportActionBar => _actionBar;
        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => _actionBar = toolbar == null ? null : new ActionBar(toolbar);
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly AndroidX.AppCompat.Widget.Toolbar _toolbar;
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => _toolbar = toolbar;

        public View CustomView { get; private set; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool HomeButtonEnabled { get; private set; }
        public bool DisplayShowTitleEnabled { get; private set; } = true;
        public bool DisplayShowCustomEnabled { get; private set; }
        public string Title { get => _toolbar.Title; set => _toolbar.Title = value; }
        public bool IsShowing => _toolbar.Visibility == ViewStates.Visible;

        public void SetCustomView(View view, LayoutParams layoutParams)
        {
            if (CustomView != null) _toolbar.RemoveView(CustomView);
            CustomView = view;
            if (view != null) _toolbar.AddView(view, layoutParams);
        }

        public void SetDisplayHomeAsUpEnabled(bool enabled) => DisplayHomeAsUpEnabled = enabled;
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        public void SetDisplayShowTitleEnabled(bool enabled) => DisplayShowTitleEnabled = enabled;
        public void SetDisplayShowCustomEnabled(bool enabled) => DisplayShowCustomEnabled = enabled;
        public void SetBackgroundDrawable(Drawable d) => _toolbar.Background = d;
        public void Show() => _toolbar.Visibility = ViewStates.Visible;
        public void Hide() => _toolbar.Visibility = ViewStates.Gone;

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        readonly AndroidX.DrawerLayout.Widget.DrawerLayout _drawer;

        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) => _drawer = drawerLayout;

        public bool DrawerIndicatorEnabled { get; set; } = true;
        public bool IsOpen { get; private set; }
        public void SyncState() => IsOpen = _drawer?.IsDrawerOpen((int)GravityFlags.Start) ?? false;
        public virtual void OnDrawerClosed(View drawerView) => IsOpen = false;
        public virtual void OnDrawerOpened(View drawerView) => IsOpen = true;
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context, new AlertDialog(context)) { }
            public Builder(Context context, int themeResId) : this(context) { }

            public new AlertDialog Create() => (AlertDialog)base.Create();
            public new AlertDialog Show() => (AlertDialog)base.Show();
        }
    }

    public class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
    }

    public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Drawable NavigationIcon { get; set; }
        public event EventHandler<NavigationClickEventArgs> NavigationClick;
        public void SetNavigationIcon(int resId) => NavigationIcon = Context.GetDrawable(resId);
        public void PerformNavigationClick() => NavigationClick?.Invoke(this, new NavigationClickEventArgs());

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class PopupMenu : Java.Lang.Object
    {
        readonly Context _context;

        public PopupMenu(Context context, View anchor)
        {
            _context = context;
            Anchor = anchor;
        }

        public View Anchor { get; }
        public IMenu Menu { get; } = new Android.Views.Menu();
        public MenuInflater MenuInflater => new MenuInflater(_context);
        public bool IsShowing { get; private set; }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);
        public void Show() => IsShowing = true;
        public void Dismiss() => IsShowing = false;

        public bool PerformItemClick(IMenuItem item)
        {
            var args = new MenuItemClickEventArgs(true, item);
            MenuItemClick?.Invoke(this, args);
            Dismiss();
            return args.Handled;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}

namespace AndroidX.AppCompat.Content.Res
{
    public static class AppCompatResources
    {
        public static Drawable GetDrawable(Context context, int resId) => context.GetDrawable(resId);
    }
}
