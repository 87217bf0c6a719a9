/*
 * Binds one navigation drawer row, whose layout may contain a header container, a header-with-icon
 * container, or neither; FindViewById returns null for a missing view, and those nulls pick the
 * branches. The constructor looks up the views, styles the header container according to the
 * "AndroidTabBar" feature flag and wires the tap handler. Update stores the bound item, then sets
 * the row's text, image and label style. The click handlers read the item field at tap time, so
 * they act on whatever item the last Update call bound.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid
{
    public class NavigationDrawerViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Set by Update and read by the click handlers when a tap happens, so a recycled holder
        /// invokes the callback of the item it currently shows.
        /// </summary>
        private NavigationDrawerMenuItem _menuItem;
        private TextView _menuItemName;
        private ImageView _menuItemImage;
        private LinearLayout _menuItemHeaderContainer;
        private RelativeLayout _menuItemHeaderWithIconContainer;
        private TextView _menuItemHeaderText;
        /// <summary>
        /// Each new holder resolves these services from the container.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        public NavigationDrawerViewHolder(View itemView)
            : base(itemView)
        {
            _menuItemName = itemView.FindViewById<TextView>(Resource.Id.TV_MenuItemName);
            _menuItemImage = itemView.FindViewById<ImageView>(Resource.Id.IV_MenuItemImage);
            _menuItemHeaderContainer = itemView.FindViewById<LinearLayout>(Resource.Id.DrawerHeaderContainer);
            _menuItemHeaderWithIconContainer = itemView.FindViewById<RelativeLayout>(Resource.Id.DrawerHeaderWithIconContainer);

            // Header styling applies only when the row's layout includes the header container.
            if (_menuItemHeaderContainer != null)
            {
                // The flag is checked once, at construction, to pick the container style; Update
                // checks it again to pick the label style.
                var headerStyle = _featureService.IsFeatureActive("AndroidTabBar") ? "DrawerMenuItemHeaderView" : "PopoverMenuItemHeaderView";
                _viewStyleApplicator.ApplyStyle(_menuItemHeaderContainer, headerStyle);

                if (_menuItemImage != null)
                {
                    // Width and height come from the same dip value converted to pixels, so the
                    // image is square.
                    _menuItemImage.LayoutParameters.Width = _pixelDipConverterProvider.GetPixelFromDips(_valueProvider.IosPopoverMenuItemHeaderHeight);
                    _menuItemImage.LayoutParameters.Height = _pixelDipConverterProvider.GetPixelFromDips(_valueProvider.IosPopoverMenuItemHeaderHeight);
                }
            }

            // Rows with the header-with-icon container respond only to taps on the icon; all other
            // rows respond to taps anywhere on the row.
            if (_menuItemHeaderWithIconContainer != null)
            {
                var menuIconItem = itemView.FindViewById<ImageView>(Resource.Id.IV_MenuItemIcon);

                if (menuIconItem != null)
                {
                    // The null-conditional calls mean a tap before the first Update, or on an item
                    // with no OnClick, does nothing.
                    menuIconItem.Click += (s, e) =>
                    {
                        _menuItem?.OnClick?.Invoke(_menuItem);
                    };
                }
            }
            else
            {
                itemView.Click += (s, e) =>
                {
                    if (_menuItem.OnClick != null)
                    {
                        _menuItem.OnClick(_menuItem);
                    }
                };
            }
        }

        public void Update(NavigationDrawerMenuItem menuItem)
        {
            _menuItem = menuItem;

            // The content description and the view id resource name are reset on each bind, so a
            // recycled row carries the new item's accessibility values.
            _menuItemName.ContentDescription = menuItem.ContentDescription;
            _menuItemName.SetViewIdResourceName(menuItem.AccessibilityId);

            // Null or empty text clears the label, so a recycled row does not keep the previous
            // item's text.
            if (!string.IsNullOrEmpty(menuItem.Text))
            {
                _menuItemName.Text = menuItem.Text;
            }
            else if (_menuItemName != null)
            {
                _menuItemName.Text = "";
            }

            // Image source priority: a nonzero drawable resource id, then a URL loaded through
            // Glide, otherwise the image is cleared. For example, an id of 0 with an empty URL
            // ends in SetImageBitmap(null).
            if (menuItem.DrawableResourceId != 0)
            {
                _menuItemImage.SetImageResource(menuItem.DrawableResourceId);
            }
            else if (!string.IsNullOrEmpty(menuItem.ImageUrl))
            {
                // Glide loads only when the application context is MainApplication or an activity
                // that has not been destroyed; otherwise the image is left unchanged.
                if (Android.App.Application.Context != null)
                {
                    if (Android.App.Application.Context is MainApplication
                        || Android.App.Application.Context is AndroidX.Fragment.App.FragmentActivity activity && !activity.IsDestroyed
                        || Android.App.Application.Context is Android.App.Activity baseActivity && !baseActivity.IsDestroyed)
                    {
                        Glide.With(Android.App.Application.Context).Load(menuItem.ImageUrl).Into(_menuItemImage);
                    }
                }
            }
            else if (_menuItemImage != null)
            {
                _menuItemImage.SetImageBitmap(null);
            }

            // The label style follows the layout: header rows use a tabbed or untabbed header
            // label, icon-header rows and rows with an image use DrawerMenuItemLabel, and rows
            // with none of these use PopoverMenuTitleStyle.
            if (_menuItemHeaderContainer != null)
            {
                var headerStyle = _featureService.IsFeatureActive("AndroidTabBar") ? "DrawerMenuItemHeaderLabelTabbed" : "DrawerMenuItemHeaderLabel";
                _labelStyleApplicator.ApplyStyle(_menuItemName, headerStyle);
            }
            else if (_menuItemHeaderWithIconContainer != null)
            {
                _labelStyleApplicator.ApplyStyle(_menuItemName, "DrawerMenuItemLabel");
            }
            else if (_menuItemImage != null)
            {
                _labelStyleApplicator.ApplyStyle(_menuItemName, "DrawerMenuItemLabel");
            }
            else
            {
                _labelStyleApplicator.ApplyStyle(_menuItemName, "PopoverMenuTitleStyle");
            }
        }
    }
}
