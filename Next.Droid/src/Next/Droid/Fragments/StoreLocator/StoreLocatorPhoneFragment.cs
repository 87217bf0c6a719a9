/*
 * Runs the phone store locator, switching between a map mode and a list mode through two image
 * buttons and showing a store detail child fragment next to the map. The current mode is held in
 * the buttons' Selected flags and in view visibility, not in a separate field. SetupUI finds the
 * buttons, OnResume wires their clicks and restores the mode, and OnStop unwires them. When the
 * list is visible, a placeholder child fragment is kept on the back stack. Closing the store view
 * returns to the mode recorded in _listViewLastVisibility.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.StoreLocator;
using Next.Droid.Fragments.StoreLocator;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using StoreType = TelmeZo.Enumerations.StoreType;

namespace Next.Droid.Fragments.StoreLocator
{
    public class StoreLocatorPhoneFragment : StoreLocatorBaseFragment
    {
        private readonly IPixelDipConverterProvider _pixelDipConverter;
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();

        private readonly ITinyMessengerHub _messengerHub =
            Ioc.Default.GetRequiredService<ITinyMessengerHub>();

        private ImageButton _listModeImageButton;
        private ImageButton _mapModeImageButton;
        /// <summary>
        /// Holds the list's visibility from just before the latest HideOrShowListView change.
        /// OnCloseButtonPressed reads it to pick the mode to go back to, and the default of Gone
        /// means map mode.
        /// </summary>
        private ViewStates _listViewLastVisibility = ViewStates.Gone;

        /// <summary>
        /// Non-null exactly while the placeholder's back stack entry exists, so HideOrShowListView
        /// knows whether an entry must be popped.
        /// </summary>
        private AndroidX.Fragment.App.Fragment _dummyFragment;
        private FrameLayout _rootContainer;

        public StoreLocatorPhoneFragment(IPixelDipConverterProvider pixelDipConverter, ILoggingProvider appCenterLoggingProvider) : base(appCenterLoggingProvider)
        {
            _pixelDipConverter = pixelDipConverter;
        }

        protected override int LayoutResource => Resource.Layout.store_locator_phone_fragment;

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _rootContainer = view.FindViewById<FrameLayout>(Resource.Id.storelocator_root);
            return view;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            SetupUpToolbar();
            base.OnCreate(savedInstanceState);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        public override void OnResume()
        {
            base.OnResume();
            // The toolbar is set up again on every resume. Each call is null-conditional, so
            // nothing happens when there is no toolbar controller.
            SetupUpToolbar();
            // These subscriptions are paired with the removals in OnStop.
            _mapModeImageButton.Click += StoreModeImageButton_Click;
            _listModeImageButton.Click += StoreModeImageButton_Click;

            _messengerHub.Publish(new AnalyticsMessage("StoreLocator"));

            // The watch is removed in OnPause, so the callback only fires while the fragment is
            // resumed.
            ViewModel.WatchProperty("GoogleApiConnectionFailed", OnGoogleApiConnectionFailedChanged);

            // Restores the mode after a resume. If the list button is still selected, the list is
            // shown again with the last filter. If a store view was open, it is removed and the
            // flag is cleared first, because ShowStoreView only builds a new child fragment when
            // StoreViewOpen is false. Otherwise the map is shown.
            if (_listModeImageButton.Selected)
            {
                HideMapAndShowListView();
                SortByStoreType(null, LastFilterChoice);
            }
            else if (ViewModel.StoreViewOpen)
            {
                RemoveStoreView();
                ViewModel.StoreViewOpen = false;
                ShowStoreView();
            }
            else
            {
                HideListViewAndShowMap();
            }
        }

        public override void OnPause()
        {
            ViewModel.UnwatchProperty("GoogleApiConnectionFailed", OnGoogleApiConnectionFailedChanged);
            ToolbarController?.SetToolbarTitle(Title, true);

            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();

            (Activity as Activities.Start.StartPhoneActivity)?.ToggleToolbarScrolling(false);

            // Detaches the handlers that OnResume attached.
            _mapModeImageButton.Click -= StoreModeImageButton_Click;
            _listModeImageButton.Click -= StoreModeImageButton_Click;
        }

        public override void OnStart()
        {
            try
            {
                (Activity as Activities.Start.StartPhoneActivity)?.ToggleToolbarScrolling(true);
            }
            catch (InvalidCastException)
            {
                Log.Error(nameof(StoreLocatorPhoneFragment), "Invalid casting of main activity");
            }

            base.OnStart();
        }

        public void SetupUpToolbar()
        {
            ToolbarController?.UpdateCogVisibility(false);
            ToolbarController?.ToggleToolbarScrolling(true);
            ToolbarController?.SetToolbarTitle(Title, true);
            ToolbarController?.UpdateBellButtonVisibility(false, false);
            ToolbarController?.UpdateOrderTrackingVisibility(false);
            ToolbarController?.UpdateBrariTraButtonVisibility(false);

            if (DrawerMenuController != null) DrawerMenuController.DrawerIndicatorEnabled = false;
        }

        protected override void SetupUI(Android.Views.View view)
        {
            _analytics.TagEvent("Accessed Store Locator");
            _mapModeImageButton = view.FindViewById<ImageButton>(Resource.Id.button_map_mode);
            _mapModeImageButton.SetImageResource(Resource.Drawable.button_map_selector);

            _listModeImageButton = view.FindViewById<ImageButton>(Resource.Id.button_list_mode);
            _listModeImageButton.SetImageResource(Resource.Drawable.button_list_selector);
        }

        /// <summary>
        /// Shared by both mode buttons, it dispatches on the sender's resource id. Any other id is
        /// ignored.
        /// </summary>
        private void StoreModeImageButton_Click(object sender, EventArgs e)
        {
            var viewId = (sender as ImageButton).Id;

            if (viewId == Resource.Id.button_map_mode)
            {
                HideListViewAndShowMap();
            }
            else if (viewId == Resource.Id.button_list_mode)
            {
                HideMapAndShowListView();
            }
        }

        protected override void ShowStoreView()
        {
            //Clear the current store selected incase the user rotated the phone 
            //and closed the store view while the store finder was open.
            RemoveStoreView();

            // Invisible rather than Gone. The call also saves the list's previous visibility,
            // which later decides whether closing the store view returns to the list. Because the
            // state is not Visible, any placeholder back stack entry is popped here.
            HideOrShowListView(ViewStates.Invisible);
            _mapModeImageButton.Selected = true;
            _listModeImageButton.Selected = false;

            // The transaction runs only when no store view is flagged open, so repeated calls
            // don't stack several detail fragments.
            if (!ViewModel.StoreViewOpen)
            {
                ViewModel.StoreViewOpen = true;
                var ft = ChildFragmentManager.BeginTransaction();

                StoreViewFragment = new StoreLocatorStoreViewPhoneFragment(OnCloseButtonPressed, ViewModel.CurrentLocation, CurrentSelectedbranchId);

                ft.Replace(Resource.Id.store_info_container, StoreViewFragment, "StoreviewFragment");
                // The back stack entry lets a back press pop the detail fragment.
                ft.AddToBackStack("StoreviewFragment");
                ft.Commit();
            }
            
            HandleStoreViewOrientation(Resources.Configuration.Orientation);
        }

        private void OnGoogleApiConnectionFailedChanged()
        {
            if (ViewModel.GoogleApiConnectionFailed)
                HideOrShowElementsOnGooglePlayFailed(ViewStates.Gone);
        }

        /// <summary>
        /// Splits the container between the store detail fragment and the map, but only while a
        /// store view is open. In landscape the split is side by side, half the width each. In
        /// portrait the two are stacked, with about two thirds of the height for details and one
        /// third for the map. Either way, the detail strip is hidden and the locate-me control is
        /// made invisible.
        /// </summary>
        private void HandleStoreViewOrientation(Android.Content.Res.Orientation orientation)
        {
            if (ViewModel.StoreViewOpen)
            {
                if (orientation == Android.Content.Res.Orientation.Landscape)
                {
                    MapViewContainerLayout.Orientation = Android.Widget.Orientation.Horizontal;
                    MapViewContainerLayout.SetPadding(0, 0, 0, 0);

                    var param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent)
                    { Weight = 0.5f };//half width for store fragment
                    // The same LayoutParams instance is used for both views. Each gets zero width
                    // with weight 0.5, so the two share the width equally.
                    FrameLayout.LayoutParameters = param;

                    MapView.LayoutParameters = param;
                    MapView.Visibility = ViewStates.Visible;
                }
                else
                {
                    MapViewContainerLayout.Orientation = Android.Widget.Orientation.Vertical;
                    MapViewContainerLayout.SetPadding(0, 0, 0, 0);

                    var storeInfoParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0)
                    { Weight = 0.66f };//two thirds of height
                    FrameLayout.LayoutParameters = storeInfoParams;

                    var mapViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0)
                    { Weight = 0.33f };//one third of height
                    MapView.LayoutParameters = mapViewParams;
                    MapView.Visibility = ViewStates.Visible;
                }

                StoreDetailsFrameLayout.Visibility = ViewStates.Gone;
                LocateMeContainer.Visibility = ViewStates.Invisible;
            }
        }

        private void HideListViewAndShowMap()
        {
            // An open store view is closed first. OnCloseButtonPressed itself calls one of the two
            // mode methods, and this StoreViewOpen check guards that re-entry.
            if (ViewModel.StoreViewOpen)
                OnCloseButtonPressed();

            HideOrShowMapView(ViewStates.Visible);
            HideOrShowListView(ViewStates.Gone);
        }

        private void HideMapAndShowListView()
        {
            // Chooses what the list shows. With a filter chosen, the filtered stores are shown
            // after the filter is reapplied. Without a filter, search results are shown if any
            // exist, otherwise null. For example, with LastFilterChoice UNKNOWN and SearchStores
            // null, UpdateAdapter receives null.
            if (LastFilterChoice != (int)StoreType.UNKNOWN)
            {
                SortByStoreType(null, LastFilterChoice);
                UpdateAdapter(ViewModel.FilteredStores);
            }
            else if (ViewModel.SearchStores != null)
            {
                UpdateAdapter(ViewModel.SearchStores);
            }
            else
            {
                UpdateAdapter(null);
            }

            if (ViewModel.StoreViewOpen)
                OnCloseButtonPressed();

            HideOrShowListView(ViewStates.Visible);
            HideOrShowMapView(ViewStates.Gone);
        }

        private void HideOrShowListView(ViewStates state)
        {
            // The visibility is saved before it changes, so it reflects the state being left.
            _listViewLastVisibility = StoreLocatorRecyclerView.Visibility;

            StoreLocatorRecyclerView.Visibility = state;
            ListModeFiltersView.Visibility = state;

            if (state == ViewStates.Visible)
            {
                _listModeImageButton.Selected = true;

                var ft = ChildFragmentManager.BeginTransaction();
                // The placeholder is added only once. While it exists, further Visible calls
                // commit nothing.
                if (_dummyFragment == null)
                {
                    _dummyFragment = new AndroidX.Fragment.App.Fragment();
                    // The placeholder has no view. It exists to create a child back stack entry,
                    // which is popped when the list is hidden.
                    ft.Add(_dummyFragment, "MapToList");
                    ft.AddToBackStack(null);
                    ft.Commit();
                }
            }
            else
            {
                _listModeImageButton.Selected = false;

                if (_dummyFragment != null)
                {
                    // Pops the entry that was pushed with the placeholder, keeping the child back
                    // stack in step with list visibility.
                    ChildFragmentManager.PopBackStack();
                    _dummyFragment = null;
                }
            }
        }

        protected override void OnCloseButtonPressed(bool tabletView = false)
        {
            base.OnCloseButtonPressed(tabletView);

            // Returns to the mode that was active before the store view opened. For example, if
            // the list was visible, ShowStoreView made it Invisible and recorded Visible, so
            // closing brings the list back. From map mode the recorded value is Gone, so the map
            // returns.
            if (_listViewLastVisibility == ViewStates.Visible)
            {
                HideMapAndShowListView();
            }
            else
            {
                HideListViewAndShowMap();
            }
        }

        private void HideOrShowMapView(ViewStates state)
        {
            // The map and the locate-me control always change together, and the map button's
            // Selected flag mirrors the map's state.
            MapView.Visibility = state;
            LocateMeContainer.Visibility = state;

            if (state == ViewStates.Visible)
            {
                _mapModeImageButton.Selected = true;
            }
            else
            {
                _mapModeImageButton.Selected = false;
            }

            // Padding and the detail strip depend only on StoreViewOpen, not on the state
            // argument. With no store view open, a 60 dp top padding, converted to pixels, makes
            // room for the visible detail strip.
            if (ViewModel.StoreViewOpen)
            {
                MapViewContainerLayout.SetPadding(0, 0, 0, 0);
                StoreDetailsFrameLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                MapViewContainerLayout.SetPadding(0, _pixelDipConverter.GetPixelFromDips(60), 0, 0);
                StoreDetailsFrameLayout.Visibility = ViewStates.Visible;
            }
        }

        private void HideOrShowElementsOnGooglePlayFailed(ViewStates state)
        {
            // Only called with Gone when the Google API connection has failed. This hides the
            // controls that depend on it.
            LocateMeContainer.Visibility = state;
            StoreDetailsFrameLayout.Visibility = state;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            //Due to map animating from one location to store, we don't want view to automatically zoom
            LocationNotZoomed = false;
            // Reapplies the store view split for the new orientation.
            HandleStoreViewOrientation(newConfig.Orientation);
        }

        public override void OnBackPressed()
        {
            // When we press back, we should just go back to the map view.
            if (ListIsVisible && !ViewModel.StoreViewOpen)
            {
                // In list mode with no store view open and the map hidden, back switches to the
                // map and stops there. Every other case falls through to the close handling.
                if (MapView.Visibility == ViewStates.Gone || MapView.Visibility == ViewStates.Invisible)
                {
                    HideListViewAndShowMap();
                    return;
                }
            }
            // default backpress fall
            OnCloseButtonPressed();
        }
    }
}
