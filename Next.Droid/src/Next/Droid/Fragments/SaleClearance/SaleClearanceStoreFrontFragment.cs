/*
 * Hosts the sale and clearance storefront, which is a banner image plus a filter fragment added as
 * a child. The layout and the way the banner is set up depend on whether the app runs in tablet
 * mode. The filter fragment is created in OnCreate and added to the child container in
 * OnCreateView only when no child exists yet. UpdateOrientation runs at view creation and on
 * configuration changes; it sets the view model's image orientation and pads the outer container
 * by half the device height. A page-viewed event is sent on the first resume of each instance, and
 * the keyboard is hidden on pause and on orientation changes.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Bumptech.Glide;
using AlmeTix.Android.Controls;
using Next.Droid.Fragments.SearchResults;
using TelmeZo.Infrastructure;
using AlmeTix.Shared.Models;
using TelmeZo.ViewModels;
using Xamarin.Essentials;
using View = Android.Views.View;
using LinearLayout = Android.Widget.LinearLayout;
using TelmeZo.Messages;
using AlmeTix.Shared.Enumerations;
using Orientation = Android.Content.Res.Orientation;

namespace Next.Droid.Fragments.SaleClearance
{
    public class SaleClearanceStoreFrontFragment : BaseViewModelFragment<SaleClearanceStoreFrontViewModel>
    {
        private ResizableImageView bannerImageView;
        private SaleClearanceFilterFragment saleClearanceFilterFragment;
        public LinearLayout OuterContainer;
        public EditText KeywordSearchBox;
        public bool KeyboardShown { get; set; }
        public RelativeLayout ClearanceContainer { get; set; }
        public Rect OriginalFrameDimensions { get; set; }
        public int DeviceHeight { get; set; }
        public Department ResultsCreatedFromDepartment { get; set; }
        /// <summary>
        /// Tablet mode picks a separate layout, and OnCreateView matches it by building the banner
        /// in code instead of finding it in the layout.
        /// </summary>
        protected override int LayoutResource =>
            DeviceDetail.Current.Client.AppMode == AppMode.Tablet
                ? Resource.Layout.fragment_sale_storefront_tablet
                : Resource.Layout.fragment_sale_storefront;

        // Parameter-less constructor required for Fragment (Crashes otherwise)
        public SaleClearanceStoreFrontFragment()
        {
            // Kept empty
        }

        /// <summary>
        /// The filter view model is only stored here; it reaches the filter fragment when OnCreate
        /// builds that fragment.
        /// </summary>
        public SaleClearanceStoreFrontFragment(SearchType searchType = SearchType.Undefined, SaleClearanceFilterViewModel saleClearanceFilterViewModel = null)
        {
            this.saleClearanceFilterViewModel = saleClearanceFilterViewModel;
            ViewModel.SearchType = searchType;
        }

        public SaleClearanceStoreFrontFragment(SearchType searchType = SearchType.Undefined)
        {
            ViewModel.SearchType = searchType;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The filter fragment is built here, before any view exists, so OnCreateView can add
            // it to the child container.
            if (saleClearanceFilterFragment == null)
            {
                saleClearanceFilterFragment = new SaleClearanceFilterFragment(Context, isStandAlone: true, saleClearanceFilterViewModel);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            OuterContainer = rootView.FindViewById<LinearLayout>(Resource.Id.sale_clearance_container_outer);

            OriginalFrameDimensions = new Rect();
            // Captures the visible window area at creation time into OriginalFrameDimensions.
            OuterContainer.GetWindowVisibleDisplayFrame(OriginalFrameDimensions);

            if (DeviceDetail.Current.Client.AppMode != AppMode.Tablet)
            {
                bannerImageView = rootView.FindViewById<ResizableImageView>(Resource.Id.fragment_storefront_banner_image);
                // On phones the banner loads through a callback tied to ImageOrientation, which
                // UpdateOrientation sets at the end of this method.
                ViewModel.WatchProperty(nameof(ViewModel.ImageOrientation), () =>
                {
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(ViewModel.BannerImageUrl).Into(bannerImageView);
                });
            }
            else
            {
                // On tablets the banner is built in code as landscape, sized from the outer
                // container's current width and height, and appended to that container.
                bannerImageView = new ResizableImageView(Context, AlmeTix.Shared.Enumerations.Orientation.Landscape);
                bannerImageView.LayoutParameters = new LinearLayout.LayoutParams(OuterContainer.Width, OuterContainer.Height);
                bannerImageView.LayoutParameters.Height = OuterContainer.Height;
                bannerImageView.LayoutParameters.Width = OuterContainer.Width;
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(ViewModel.BannerImageUrl).Into(bannerImageView);
                OuterContainer.AddView(bannerImageView);
            }
            
            // Adding only when no child fragment exists stops a recreated view from stacking a
            // second filter fragment into the same container.
            if (ChildFragmentManager?.Fragments == null || ChildFragmentManager?.Fragments.Count() < 1)
            {
                FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
                transaction.Add(
                    Resource.Id.frameLyt_sale_clearance_search_results_fragment,
                    saleClearanceFilterFragment, "SaleClearanceStoreFrontFilterFragment");
                transaction.Commit();
            }
            UpdateOrientation(Resources.Configuration.Orientation);

            return rootView;
        }

        public override void OnPause()
        {
            base.OnPause();
            HideKeyboard();
        }

        private SaleClearanceFilterViewModel saleClearanceFilterViewModel;
        private bool _isFacebookEventSent;

        public override void OnStart()
        {
            base.OnStart();
            // Published on every start with ResultsCreatedFromDepartment as it stands, which is
            // still null if it was never assigned.
            MessageHub.Current.PublishAsync(new NavigationHighlightMessage(ResultsCreatedFromDepartment));
        }

        public override void OnResume()
        {
            // The flag lives only in this instance, so the event goes out once per fragment
            // object, and it goes out before the base resume runs.
            if (!_isFacebookEventSent)
            {
                ViewModel.SendFbPageViewedEventIfInitialized();
                _isFacebookEventSent = true;
            }

            base.OnResume();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // Passes both the new orientation and the screen height, but only the orientation is
            // used by UpdateOrientation.
            UpdateOrientation(newConfig.Orientation, newConfig.ScreenHeightDp);
        }

        public void UpdateOrientation(Orientation orientation, int Config = 0)
        {
            DeviceHeight = Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels;
            HideKeyboard();
            // A landscape device maps to a portrait image orientation, and any other orientation
            // maps to landscape.
            ViewModel.ImageOrientation = orientation == Orientation.Landscape ? AlmeTix.Shared.Enumerations.Orientation.Portrait : AlmeTix.Shared.Enumerations.Orientation.Landscape;
            if (ViewModel.ImageOrientation.ToString() == "Portrait")
            {
                // Pads the bottom of the outer container by half the display height in pixels; for
                // example, a 2400-pixel height gives 1200.
                var TopMargin = DeviceHeight / 2;
                OuterContainer.SetPadding(0, 0, 0, TopMargin);
            }
            else
            {
                var TopMargin = DeviceHeight / 2;
                OuterContainer.SetPadding(0, 0, 0, TopMargin);
            }
        }

        public override void DismissActiveDialogue()
        {
            // Forwards the dismissal to the filter fragment created in OnCreate.
            saleClearanceFilterFragment.DismissActiveDialogue();
        }
    }
}
