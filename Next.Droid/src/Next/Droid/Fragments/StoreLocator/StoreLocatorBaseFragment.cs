/*
 * Runs a store locator screen that shows stores both as clustered pins on a Google map and as a
 * list, while subclasses supply the layout details and the store detail view. OnCreateView finds
 * the views, builds a location-services API client and requests the map asynchronously. OnMapReady
 * then sets up the cluster manager and enables the type and sort buttons. OnResume watches
 * view-model properties and hooks UI events, and OnPause and OnStop unhook them. Changes to
 * Stores, SearchStores or FilteredStores flow through UpdateAdapter, which refills the list and
 * rebuilds the map pins once the map view has been laid out. Tapping a pin or a list row opens the
 * store view, recentres the map and gives that pin the selected icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Next.Droid.Adapters.StoreLocator;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TelmeZo.Enumerations;
using TelmeZo.ViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AndroidApp = Android.App;
using Color = Android.Graphics.Color;
using Marker = Android.Gms.Maps.Model.Marker;
using StoreType = TelmeZo.Enumerations.StoreType;

namespace Next.Droid.Fragments.StoreLocator
{
    /// <summary>
    /// Abstract base fragment that registers itself as the map-ready callback, the API client's
    /// connection callbacks, the cluster and cluster-item click listener and the camera-move
    /// listener, so every map event lands in the methods below.
    /// </summary>
    public abstract class StoreLocatorBaseFragment : BaseViewModelFragment<StoreLocatorViewModel>, IOnMapReadyCallback, 
                                                     GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener, 
                                                     Com.Google.Maps.Android.Clustering.ClusterManager.IOnClusterClickListener, 
                                                     Com.Google.Maps.Android.Clustering.ClusterManager.IOnClusterItemClickListener, GoogleMap.IOnCameraMoveListener
    {
        /// <summary>
        /// Services are resolved from the shared container when the fragment is constructed; a
        /// missing registration throws at that point.
        /// </summary>
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        /// <summary>
        /// Used only to start the load timer in OnCreateView.
        /// </summary>
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        /// <summary>
        /// Set true in OnMapReady; SetupClusterManager and CreateClusterItems check it so they
        /// never touch the map before it exists.
        /// </summary>
        private bool _mapReady;
        /// <summary>
        /// Items actually handed to the cluster manager; in search mode this is capped at the first
        /// 20 results.
        /// </summary>
        private List<StoreLocatorClusterItem> _clusterItemsToDisplay = new List<StoreLocatorClusterItem>();
        /// <summary>
        /// One item per store in the current list, whether or not it is on the map, so a list row
        /// can always find its item by branch id.
        /// </summary>
        private List<StoreLocatorClusterItem> _allCusterItems = new List<StoreLocatorClusterItem>();
        /// <summary>
        /// Index into this array is the sort order: 0 sorts by distance, 1 sorts by branch name in
        /// SortStoreDataAndUpdateAdapter.
        /// </summary>
        private string[] _storeSortChoices = { "Nearest", "A-Z" };
        /// <summary>
        /// Filled from ViewModel.StoresTypes on the first tap of the types button; the chosen index
        /// is passed straight to FilterStores.
        /// </summary>
        private List<string> _storeTypeChoices = new List<string>();
        /// <summary>
        /// Starts at 0, so the list is sorted nearest-first until the user picks another order.
        /// </summary>
        private int _currentSortOrder;
        private SingleChoiceDialogFragment _singleOrderChoiceDialog;
        private SingleChoiceDialogFragment _singleStoreTypeChoiceDialog;
        /// <summary>
        /// Icon swapped onto a marker while its store is selected; built once in OnCreateView.
        /// </summary>
        private Android.Gms.Maps.Model.BitmapDescriptor _storeMapPinIconSelected;
        /// <summary>
        /// Cleared when the sort dialog opens and set again on a choice or cancel, so repeated taps
        /// cannot stack several dialogs.
        /// </summary>
        private bool processStoreSortButtonClick = true;
        /// <summary>
        /// Same guard as above for the store-type dialog.
        /// </summary>
        private bool processStoreTypeButtonClick = true;

        /// <summary>
        /// Receives connection suspend and failure events and failures to restore a marker icon.
        /// </summary>
        private readonly ILoggingProvider _appCenterLoggingProvider;

        public StoreLocatorBaseFragment(ILoggingProvider appCenterLoggingProvider)
        {
            _appCenterLoggingProvider = appCenterLoggingProvider;
        }

        /// <summary>
        /// Called at the end of OnCreateView, after every base view field has been found.
        /// </summary>
        protected abstract void SetupUI(View view);
        /// <summary>
        /// Called when a pin or list row is selected; CurrentSelectedbranchId is already set by
        /// then.
        /// </summary>
        protected abstract void ShowStoreView();

        public override string Title => "Store Locator";
        public override bool ShouldReattachOnRotate => true;

        /// <summary>
        /// Pairs the highlighted marker with its store type so its normal icon can be restored when
        /// another store is picked or the view closes.
        /// </summary>
        protected Tuple<Marker, StoreType> SelectedMarker { get; set; }
        /// <summary>
        /// Box around the last search results; cleared when the search is reset and when the
        /// fragment stops.
        /// </summary>
        protected LatLngBounds SearchResultsMapBounds { get; set; }
        protected GoogleMap Map { get; set; }
        protected GoogleApiClient GoogleApiClient { get; set; }
        protected Com.Google.Maps.Android.Clustering.ClusterManager ClusterManager { get; set; }
        protected Button StoreTypesButton { get; set; }
        protected Button StoreSortButton { get; set; }
        protected ImageButton RemoveImageButton { get; set; }
        protected ImageButton LocateMeImageButton { get; set; }
        protected StoreLocatorClusterRenderer StoreLocatorRenderer { get; set; }
        protected EditTextWithCustomFont SearchEditText { get; set; }
        protected NextLoadingSpinnerView StoreLoadingView { get; set; }
        protected View View { get; set; }
        protected MapView MapView { get; set; }
        protected RecyclerView StoreLocatorRecyclerView { get; set; }
        protected StoreLocatorAdapter StoreLocatorResultsAdapter { get; set; }
        protected LinearLayout ListModeFiltersView { get; set; }
        protected LinearLayout MapViewContainerLayout { get; set; }
        protected FrameLayout FrameLayout { get; set; }
        protected LinearLayout StoreDetailsFrameLayout { get; set; }
        protected RelativeLayout LocateMeContainer { get; set; }
        protected StoreLocatorStoreViewBaseFragment StoreViewFragment { get; set; }
        /// <summary>
        /// Index of the chosen store-type filter; any non-zero value makes UpdateAdapter and
        /// HandleFilteredStoresChanged use FilteredStores.
        /// </summary>
        protected int LastFilterChoice { get; set; }
        /// <summary>
        /// True only while the results list is on screen.
        /// </summary>
        protected bool ListIsVisible => StoreLocatorRecyclerView.Visibility == ViewStates.Visible;
        protected string CurrentSelectedbranchId { get; set; }
        protected bool LocationNotZoomed { get; set; }

        /// <summary>
        /// Every watcher and event handler added here is removed in OnPause, so each resume adds
        /// exactly one subscription.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            MapView.OnResume();
            GoogleApiClient.Connect();
            ViewModel.WatchProperty(nameof(ViewModel.CurrentLocation), HandleCurrentLocationChanged);
            ViewModel.WatchProperty(nameof(ViewModel.DistancesGenerated), HandleDistancesGeneratedChanged);
            ViewModel.WatchProperty(nameof(ViewModel.IsBusy), HandleIsBusyChanged);
            ViewModel.WatchProperty(nameof(ViewModel.SearchStores), HandleSearchStoresChanged);
            ViewModel.WatchProperty(nameof(ViewModel.FilteredStores), HandleFilteredStoresChanged);

            //if we had a previously populated ViewModel with data just update the adapter straight away
            if(ViewModel.Stores?.Count > 0)
            {
                // Shows data already held by the view model at once, without waiting for a
                // property change.
                UpdateAdapter();
            }

            // Stores is watched only after the direct refresh above, so existing data is drawn
            // once by that call rather than by this handler.
            ViewModel.WatchProperty(nameof(ViewModel.Stores), HandleStoresChanged);

            // Applies a location that arrived while paused; it returns at once if the map is not
            // ready yet.
            HandleCurrentLocationChanged();
            // Syncs the spinner with the current busy state, since HandleIsBusyChanged only fires
            // on later changes.
            StoreLoadingView.Visibility = ViewModel.IsBusy ? ViewStates.Visible : ViewStates.Gone;
            
            
            StoreLocatorResultsAdapter.ItemClick += StoreLocatorListItemClick;
            SearchEditText.EditorAction += SearchEditText_EditorAction;
            SearchEditText.TextChanged += SearchEditText_TextChanged;
            StoreSortButton.Click += StoreSortButton_Click;
            StoreTypesButton.Click += StoreTypesButton_Click;
            RemoveImageButton.Click += RemoveImageButton_Click;
            // The container and the image button inside it share one handler, so a tap on either
            // does the same thing.
            LocateMeContainer.Click += LocateMeImageButton_Click;
            LocateMeImageButton.Click += LocateMeImageButton_Click;
        }

        /// <summary>
        /// Reverse-geocodes the first search result's own coordinates and jumps the camera, without
        /// animation, to the first address returned; any geocoder failure is swallowed and the
        /// camera stays put.
        /// </summary>
        private async Task ZoomToFirstStore()
        {
            var foundStore = ViewModel?.SearchStores?.FirstOrDefault();
            if (foundStore != null)
            {
                try
                {
                    var addresses = await new Geocoder(Activity).GetFromLocationAsync((double)foundStore.Details.Latitude,
                        (double)foundStore.Details.Longitude, 1);
                    if (addresses.Count > 0)
                    {
                        SetMapLocation(new LatLng(addresses.First().Latitude, addresses.First().Longitude), false);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Frames the map around the given stores with an animated move; null or empty input leaves
        /// the camera alone.
        /// </summary>
        private void ZoomToStores(IEnumerable<StoreSummary> stores)
        {
            // Count() enumerates the sequence; callers pass lazy Take() results, which are
            // enumerated again inside BuildBounds.
            if (stores != null && stores.Count() > 0)
            {
                BuildBounds(stores);
                if (SearchResultsMapBounds != null)
                {
                    SetMapLocation(null, true, SearchResultsMapBounds);
                }
            }
        }

        /// <summary>
        /// Builds the smallest lat/long box containing every store, for example two stores at
        /// 51.5,-0.1 and 53.4,-2.2 give a box from 51.5,-2.2 to 53.4,-0.1; null or empty input
        /// keeps the previous bounds.
        /// </summary>
        private void BuildBounds(IEnumerable<StoreSummary> stores)
        {
            if (!(stores?.Any() ?? false))
            {
                return;
            }
            LatLngBounds.Builder builder = new LatLngBounds.Builder();
            stores?.Select(s => new LatLng((double)s.Details.Latitude, (double)s.Details.Longitude))
                  .ToList()?.ForEach(l => { builder.Include(l); });
            SearchResultsMapBounds = builder.Build(); 
        }

        /// <summary>
        /// Recentres the map on the user and then asks the view model for store distances; it is
        /// async void, so callers do not wait for the distance step.
        /// </summary>
        private async void HandleCurrentLocationChanged()
        {
            // Both the map and a location are required; the handler may fire from OnResume before
            // OnMapReady has run.
            if (Map == null || ViewModel.CurrentLocation == null)
            {
                return;
            }
            // The location is never null past the guard, so the built-in my-location button is
            // always turned off and the blue dot on; the fragment's own locate-me button replaces
            // it.
            Map.UiSettings.MyLocationButtonEnabled = ViewModel.CurrentLocation == null;
            Map.MyLocationEnabled = ViewModel.CurrentLocation != null;
            // Animates to zoom level 12 over the user's position.
            SetMapLocation(new LatLng(ViewModel.CurrentLocation?.Latitude ?? 0, ViewModel.CurrentLocation?.Longitude ?? 0), true);

            // Distance generation feeds DistancesGenerated, whose handler re-sorts the list by the
            // current order.
            await ViewModel.GenerateDistanceValuesForAllStoreSummaries();
        }

        private void HandleDistancesGeneratedChanged()
        {
            // Only a true value re-sorts; a reset to false is ignored.
            if (ViewModel.DistancesGenerated)
            {
                SortStoreDataAndUpdateAdapter();
            }
        }

        private void HandleIsBusyChanged()
        {
            StoreLoadingView.Visibility = ViewModel.IsBusy ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Search results are applied only while search mode is on, which stops a late result from
        /// replacing a list the user has already cleared.
        /// </summary>
        private void HandleSearchStoresChanged()
        {
            if (ViewModel.SearchStores != null && ViewModel.SearchModeActive)
            {
                //Update the results
                UpdateAdapter(ViewModel.SearchStores);
                // Frames the first 20 results, matching the 20 pins CreateClusterItems places in
                // search mode.
                ZoomToStores(ViewModel.SearchStores?.Take(20));
            }
        }

        /// <summary>
        /// A filter choice of 0 means no type filter is active, so filtered results are ignored in
        /// that case.
        /// </summary>
        private async void HandleFilteredStoresChanged()
        {
            if (ViewModel.FilteredStores != null && LastFilterChoice != 0)
            {
                //Update the results
                UpdateAdapter(ViewModel.FilteredStores);
                await ZoomToFirstStore();
            }
        }

        private void HandleStoresChanged()
        {
            UpdateAdapter();
        }

        /// <summary>
        /// When returning with a search active and the map still held, the camera is reframed on
        /// the first 20 results.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            if (ViewModel.SearchModeActive && Map != null)
            {
               //Update the results
                ZoomToStores(ViewModel.SearchStores?.Take(20));
            }
            // No-suggestions plus the visible-password variation keeps the keyboard from offering
            // word predictions for the search box.
            SearchEditText.InputType = (Android.Text.InputTypes.TextFlagNoSuggestions |
                                        Android.Text.InputTypes.TextVariationVisiblePassword);
        }

        /// <summary>
        /// Undoes every subscription made in OnResume, before the base and MapView pause calls.
        /// </summary>
        public override void OnPause()
        {
            ViewModel.UnwatchProperty(nameof(ViewModel.CurrentLocation), HandleCurrentLocationChanged);
            ViewModel.UnwatchProperty(nameof(ViewModel.DistancesGenerated), HandleDistancesGeneratedChanged);
            ViewModel.UnwatchProperty(nameof(ViewModel.IsBusy), HandleIsBusyChanged);
            ViewModel.UnwatchProperty(nameof(ViewModel.SearchStores), HandleSearchStoresChanged);
            ViewModel.UnwatchProperty(nameof(ViewModel.FilteredStores), HandleFilteredStoresChanged);

            ViewModel.UnwatchProperty(nameof(ViewModel.Stores), HandleStoresChanged);
            SearchEditText.EditorAction -= SearchEditText_EditorAction;
            SearchEditText.TextChanged -= SearchEditText_TextChanged;
            StoreLocatorResultsAdapter.ItemClick -= StoreLocatorListItemClick;
            StoreSortButton.Click -= StoreSortButton_Click;
            StoreTypesButton.Click -= StoreTypesButton_Click;
            RemoveImageButton.Click -= RemoveImageButton_Click;
            LocateMeContainer.Click -= LocateMeImageButton_Click;
            LocateMeImageButton.Click -= LocateMeImageButton_Click;

            base.OnPause();
            MapView.OnPause();
        }

        /// <summary>
        /// Releases the map view and API client, then nulls every view and collection so the
        /// fragment holds no references to the destroyed layout.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            MapView.OnDestroy();
            GoogleApiClient?.Disconnect();

            _clusterItemsToDisplay = null;
            _allCusterItems = null;
            _storeSortChoices = null;
            _storeTypeChoices = null;
            _singleOrderChoiceDialog = null;
            _singleStoreTypeChoiceDialog = null;
            Map = null;
            GoogleApiClient = null;
            ClusterManager = null;
            StoreTypesButton = null;
            StoreSortButton = null;
            StoreLoadingView = null;
            StoreLocatorRenderer = null;
            RemoveImageButton = null;
            LocateMeImageButton = null;
            SearchEditText = null;
            SelectedMarker = null;
            View = null;
            MapView = null;
            StoreViewFragment = null;
            LocateMeContainer = null;
            FrameLayout = null;
            StoreDetailsFrameLayout = null;
            ListModeFiltersView = null;
            StoreLocatorRecyclerView = null;
            StoreLocatorResultsAdapter = null;
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            MapView.OnLowMemory();
        }

        /// <summary>
        /// Disconnects the client (OnResume reconnects it), wipes pins, cluster items and bounds so
        /// CreateClusterItems rebuilds them later, and detaches handlers and map listeners;
        /// SetupClusterManager re-registers the listeners.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            try
            {
                GoogleApiClient.Disconnect();
                // Clearing the item lists lets CreateClusterItems pass its early-return check on
                // the next refresh.
                ClusterManager?.ClearItems();
                _clusterItemsToDisplay?.Clear();
                _allCusterItems?.Clear();
                SearchResultsMapBounds = null;
                StoreLocatorResultsAdapter.ItemClick -= StoreLocatorListItemClick;
                SearchEditText.EditorAction -= SearchEditText_EditorAction;
                SearchEditText.TextChanged -= SearchEditText_TextChanged;
                HideKeyboard();
                StoreSortButton.Click -= StoreSortButton_Click;
                StoreTypesButton.Click -= StoreTypesButton_Click;
                RemoveImageButton.Click -= RemoveImageButton_Click;
                LocateMeImageButton.Click -= LocateMeImageButton_Click;
                LocateMeContainer.Click -= LocateMeImageButton_Click;
                ClusterManager?.SetOnClusterClickListener(null);
                ClusterManager?.SetOnClusterItemClickListener(null);
                Map?.SetOnCameraChangeListener(null);
                Map?.SetOnMarkerClickListener(null);
            }
            catch (Java.Lang.RuntimeException) { }
        }

        /// <summary>
        /// MapView needs the host's saved-state call forwarded so its camera state survives
        /// recreation.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            MapView.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Builds the screen in a fixed order: API client, map view, list, buttons and icons, then
        /// the subclass's SetupUI.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Starts a timer for the full store locator load.
            _loggingProvider.StartTimerAction("Timer.Settings.StoreLocatorLoad.FullyLoaded");
            View = base.OnCreateView(inflater, container, savedInstanceState);            
            // Drops any map objects from an earlier view so nothing refers to an old layout.
            GoogleApiClient = null;
            Map = null;
            MapView = null;
            ClusterManager = null;

            HidePrimaryNavigation = true;

            // Client for location services with this fragment as both connection and failure
            // listener.
            GoogleApiClient =
                new GoogleApiClient.Builder(Activity)
                                   .AddApi(LocationServices.API)
                                   .AddConnectionCallbacks(this)
                                   .AddOnConnectionFailedListener(this)
                                   .Build();
            GoogleApiClient.Connect();

            MapView = View.FindViewById<MapView>(Resource.Id.map);
            // The map view must receive OnCreate with the saved state before the map is requested.
            MapView.OnCreate(savedInstanceState);
            // The map arrives later through OnMapReady.
            MapView.GetMapAsync(this);

            FrameLayout = View.FindViewById<FrameLayout>(Resource.Id.frameLayout);
            StoreLocatorRecyclerView = View.FindViewById<RecyclerView>(Resource.Id.storeLocatorRecyclerView);
            StoreLocatorRecyclerView.AddItemDecoration(new DividerItemDecoration(StoreLocatorRecyclerView.Context,DividerItemDecoration.Vertical));
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);

            StoreLocatorRecyclerView.SetLayoutManager(layoutManager);
            StoreLocatorResultsAdapter = new StoreLocatorAdapter();
            StoreLocatorRecyclerView.SetAdapter(StoreLocatorResultsAdapter);
            ListModeFiltersView = View.FindViewById<LinearLayout>(Resource.Id.storeLocatorListModeFilterLayout);
            StoreTypesButton = View.FindViewById<Button>(Resource.Id.storeLocatorStoreTypesButton);
            // Both filter buttons stay disabled until OnMapReady enables them.
            StoreTypesButton.Enabled = false;
            StoreTypesButton.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            StoreSortButton = View.FindViewById<Button>(Resource.Id.storeLocatorStoreSortButton);
            StoreSortButton.Enabled = false;
            StoreSortButton.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            StoreLoadingView = View.FindViewById<NextLoadingSpinnerView>(Resource.Id.storeLocatorLoadingView);
            SearchEditText = View.FindViewById<EditTextWithCustomFont>(Resource.Id.searchEntry);
            StoreDetailsFrameLayout = View.FindViewById<LinearLayout>(Resource.Id.storeLocatorStoreDetailsFragmentlayout);
            MapViewContainerLayout = View.FindViewById<LinearLayout>(Resource.Id.storeLocatorMapViewContainerLayout);

            var searchImage = View.FindViewById<ImageView>(Resource.Id.searchImageLens);
            searchImage.SetImageResource(Resource.Drawable.icon_search_black_with_line);

            RemoveImageButton = View.FindViewById<ImageButton>(Resource.Id.storeLocatorRemoveImage);
            RemoveImageButton.SetImageResource(Resource.Drawable.Graphics_ResetButton);
            LocateMeContainer = View.FindViewById<RelativeLayout>(Resource.Id.storeLocatorLocationMarkerLayout);
            LocateMeImageButton = View.FindViewById<ImageButton>(Resource.Id.storeLocatorLocationMarkerImageButton);
            LocateMeImageButton.SetImageResource(Resource.Drawable.Location_Icon);

            // Turns a drawable resource into a map marker icon.
            _storeMapPinIconSelected = PlatformResourceHelper.GenerateBitmapDescriptorFromRes(Activity, Resource.Drawable.pin_map_teal);
            
            SetupUI(View);
            return View;
        }

        /// <summary>
        /// Stores the map, marks it ready, applies the current location and wires clustering; this
        /// is the earliest point at which pins can be built.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            // Any marker from a previous map no longer exists, so the selection is cleared.
            SelectedMarker = null;
            Map = googleMap;
            Map.MapType = GoogleMap.MapTypeNormal;
            _mapReady = true;
            HandleCurrentLocationChanged();
            SetupClusterManager();
            StoreTypesButton.Enabled = true;
            StoreSortButton.Enabled = true;
        }

        /// <summary>
        /// Clearing the flag lets UpdateAdapter build map pins again.
        /// </summary>
        public void OnConnected(Bundle connectionHint)
        {
            ViewModel.GoogleApiConnectionFailed = false;
        }

        /// <summary>
        /// Logs the suspend cause; no state changes.
        /// </summary>
        public void OnConnectionSuspended(int cause)
        {
            System.Console.WriteLine("GooglePlayServices Connection Suspended: {0}", cause);
            _appCenterLoggingProvider.TrackEvent(nameof(StoreLocatorBaseFragment),
                cause.ToString(),
                null,
                "OnConnectionSuspended",
                "",
                "");
        }

        /// <summary>
        /// Logs the failure and sets a flag that stops UpdateAdapter from building clusters.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult result)
        {
            System.Console.WriteLine("GooglePlayServices Connection Failed: {0}", result);
            _appCenterLoggingProvider.TrackEvent(nameof(StoreLocatorBaseFragment),
                result.ToString(),
                null,
                "OnConnectionFailed",
                "",
                "");
            ViewModel.GoogleApiConnectionFailed = true;
        }

        /// <summary>
        /// Creates the cluster manager and renderer once, then registers the click and camera
        /// listeners on every call, because OnStop clears them.
        /// </summary>
        private void SetupClusterManager()
        {
            try
            {
                if (!_mapReady)
                {
                    return;
                }

                if (ClusterManager == null)
                {
                    ClusterManager = new Com.Google.Maps.Android.Clustering.ClusterManager(Activity, Map);

                    StoreLocatorRenderer = new StoreLocatorClusterRenderer(Activity, Map, ClusterManager);

                    ClusterManager.Renderer = StoreLocatorRenderer;
                    // Groups pins purely by on-screen distance, without a precomputed hierarchy.
                    ClusterManager.Algorithm = new Com.Google.Maps.Android.Clustering.Algo.NonHierarchicalDistanceBasedAlgorithm();
                }

                ClusterManager.SetOnClusterClickListener(this);
                ClusterManager.SetOnClusterItemClickListener(this);

                Map.SetOnCameraMoveListener(this);
                // Marker taps go to the cluster manager, which calls OnClusterClick or
                // OnClusterItemClick here.
                Map.SetOnMarkerClickListener(ClusterManager);
            }
            catch (Java.Lang.RuntimeException)
            {
            }
        }

        /// <summary>
        /// Rebuilds every cluster item from the search list or the full list and places them on the
        /// map; search mode shows at most 20 pins but keeps all items for list lookups.
        /// </summary>
        private void CreateClusterItems()
        {
            // Checking if the cluser items are populated and map is loaded or checking if the stores or search stores are populated.
            var searchModeActivated = false;
            // Skips when items already exist but there is no full list or no ready map, or when
            // neither the full list nor search results are loaded.
            if ((_clusterItemsToDisplay?.Count > 0 && (ViewModel.Stores == null || !_mapReady))
                || (ViewModel.Stores == null && ViewModel.SearchStores == null))
            {
                return;
            }
            ClusterManager?.ClearItems();
            _clusterItemsToDisplay.Clear();
            _allCusterItems.Clear();
            List<StoreSummary> storesToAdd = null;
            // Any non-null search list counts as search, even when search mode is off.
            if (ViewModel.SearchModeActive || ViewModel.SearchStores != null)
            {
                // Copies the search list, treating null as empty.
                storesToAdd = new List<StoreSummary>(ViewModel.SearchStores ?? new List<StoreSummary>());
                searchModeActivated = true;
            }
            else
            {
                storesToAdd = ViewModel.Stores;
                searchModeActivated = false;
            }
            //add storelocator cluster item
            for (var i = 0; i < storesToAdd.Count; i++)
            {
                var store = storesToAdd[i];
                // Only the first store type drives the pin icon; a store with no types yields 0.
                var storeType = store.Details.StoreTypes.FirstOrDefault();
                if (storeType == 0)
                {
                    // A missing type of 0 falls back to Fashion, using its hash code as the
                    // numeric value.
                    storeType = StoreType.Fashion.GetHashCode();
                }
                StoreType storeTypeEnum = (StoreType)Enum.ToObject(typeof(StoreType), storeType);
                var item = new StoreLocatorClusterItem((double)store.Details.Latitude, (double)store.Details.Longitude, storeTypeEnum, store.BranchId);
                _allCusterItems.Add(item);
                // For example, 35 search results give 35 stored items but only 20 pins; outside
                // search every store gets a pin.
                if (!searchModeActivated || i < 20)
                {
                    ClusterManager?.AddItem(item);
                    _clusterItemsToDisplay.Add(item);
                }
            }
            // Clustering is posted to the UI thread so the renderer draws markers there.
            Activity.RunOnUiThread(() => { ClusterManager?.Cluster(); });            
        }

        /// <summary>
        /// With no list passed, the choice is: a non-zero type filter uses FilteredStores, else
        /// search mode uses SearchStores, else the full list, with null treated as empty.
        /// </summary>
        protected void UpdateAdapter(List<StoreSummary> stores = null)
        {
            if (stores == null)
            {
                if (LastFilterChoice != 0)
                {
                    stores = ViewModel.FilteredStores;
                }
                else if (ViewModel.SearchModeActive)
                {
                    stores = ViewModel?.SearchStores ?? new List<StoreSummary>();
                }
                else
                {
                    stores = ViewModel?.Stores ?? new List<StoreSummary>();
                }
            }

            // The adapter holds this same list instance, so sorting in
            // SortStoreDataAndUpdateAdapter reorders the view model's list too.
            StoreLocatorResultsAdapter.storeItems = stores;
            StoreLocatorResultsAdapter.NotifyDataSetChanged();

            // Pins are built only when the API client has not failed and the map view has a size;
            // otherwise just the list changes.
            if (!ViewModel.GoogleApiConnectionFailed && MapView.IsLaidOut)
            {
                SetupClusterManager();
                CreateClusterItems();
            }
        }
        
        /// <summary>
        /// Bounds take precedence over location, so location may be null only when bounds are
        /// given; zoom picks an animated move over an instant jump.
        /// </summary>
        protected void SetMapLocation(LatLng location, bool zoom, LatLngBounds bounds = null)
        {
            // A point gets zoom level 12; bounds get 100 pixels of padding on each side.
            CameraUpdate cameraUpdate = bounds == null ? CameraUpdateFactory.NewLatLngZoom(location, 12) : CameraUpdateFactory.NewLatLngBounds(bounds, 100);
            HideKeyboard();
            if (zoom)
            {
                Map.AnimateCamera(cameraUpdate);
            }
            else
            {
                Map.MoveCamera(cameraUpdate);
            }
        }

        /// <summary>
        /// Zooms in on the cluster by two levels rounded down, for example 10.6 becomes 12, over
        /// 300 ms; returning true consumes the tap.
        /// </summary>
        public bool OnClusterClick(Com.Google.Maps.Android.Clustering.ICluster cluster)
        {
            Map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(cluster.Position, (float)Math.Floor(Map.CameraPosition.Zoom + 2)), 300, null);
            return true;
        }

        /// <summary>
        /// Reclustering on each camera move keeps groups in step with the zoom level.
        /// </summary>
        public void OnCameraMove()
        {
            // update the clustering according to the zoom level
            ClusterManager.Cluster();
        }

        /// <summary>
        /// Sorts the adapter's list in place by the chosen order and scrolls to the top; an order
        /// other than 0 or 1 changes nothing.
        /// </summary>
        private void SortStoreDataAndUpdateAdapter()
        {
            switch (_currentSortOrder)
            {
                case 0:
                    StoreLocatorResultsAdapter.storeItems.Sort((x, y) => x.Distance.CompareTo(y.Distance));
                    StoreLocatorResultsAdapter.NotifyDataSetChanged();
                    StoreLocatorRecyclerView.SmoothScrollToPosition(0);
                    break;
                case 1:
                    // String.Compare here is culture-sensitive, and null names sort first.
                    StoreLocatorResultsAdapter.storeItems.Sort((x, y) => String.Compare(x.BranchName, y.BranchName));
                    StoreLocatorResultsAdapter.NotifyDataSetChanged();
                    StoreLocatorRecyclerView.SmoothScrollToPosition(0);
                    break;
            }
        }

        /// <summary>
        /// Looks the store up in the full Stores list by branch id, opens the store view, recentres
        /// the map and moves the selected icon to this pin; returns false when no store matches.
        /// </summary>
        public bool OnClusterItemClick(Java.Lang.Object item)
        {
            var clusterItem = item as StoreLocatorClusterItem;
            var data = ViewModel?.Stores.Find(s => s.BranchId == clusterItem.BranchId);
            if (data == null)
            {
                return false;
            }
            CurrentSelectedbranchId = data.BranchId;
            ShowStoreView();
            SetMapLocation(new LatLng((double)data.Details.Latitude, (double)data.Details.Longitude), true);
            // A pin may not be rendered, for example one inside a cluster, in which case only the
            // store view and camera change.
            var marker = StoreLocatorRenderer.GetMarker(clusterItem);
            if (marker != null)
            {
                // Restores the previous pin's normal icon from its stored type, falling back to
                // the all-store icon.
                SelectedMarker?.Item1?.SetIcon(StoreLocatorRenderer?.GetStoreBitMap(SelectedMarker?.Item2 ?? StoreType.AllStore));
                SelectedMarker = new Tuple<Marker, StoreType>(marker, clusterItem.StoreType);
                marker.SetIcon(_storeMapPinIconSelected);
            }
            return true;
        }

        /// <summary>
        /// Closes the store view and clears the pin highlight; on tablet it hides the frame,
        /// otherwise it shows the map again and in landscape resets the map and frame to full size.
        /// </summary>
        protected virtual void OnCloseButtonPressed(bool tabletView = false)
        {
            RemoveStoreView();
            RemoveStoreSelectedIcon();

            if (tabletView)
            {
                FrameLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                MapView.Visibility = ViewStates.Visible;
                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
                {
                    StoreDetailsFrameLayout.Visibility = ViewStates.Visible;
                    LinearLayout.LayoutParams mapLayoutParameter = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    MapView.LayoutParameters = mapLayoutParameter;
                    FrameLayout.LayoutParameters = mapLayoutParameter;
                }
                ViewModel.StoreViewOpen = false;
                LocateMeContainer.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Puts the normal icon back on the highlighted marker; an IllegalArgumentException from
        /// the marker is logged instead of thrown, and SelectedMarker is kept either way.
        /// </summary>
        protected void RemoveStoreSelectedIcon()
        {
            try
            {
                if (SelectedMarker != null)
                {
                    SelectedMarker.Item1.SetIcon(StoreLocatorRenderer.GetStoreBitMap(SelectedMarker.Item2));
                }
            }
            catch (Java.Lang.IllegalArgumentException ex)
            {
                _appCenterLoggingProvider.TrackEvent("StoreLocator",
                    ex.Message,
                    null,
                    "RemoveStoreSelectedIcon",
                    "",
                    "");
                Log.Error(nameof(StoreLocatorBaseFragment), "Failed to replace selected store icon with original");
            }
        }

        /// <summary>
        /// Sends a list tap down the same path as a pin tap, finding the item among all items so
        /// rows past the 20 search pins still work; an unknown branch id only updates
        /// CurrentSelectedbranchId.
        /// </summary>
        private void StoreLocatorListItemClick(object sender, string branchId)
        {
            CurrentSelectedbranchId = branchId;
            var clusterItem = _allCusterItems?.Find(clusterItem => clusterItem?.BranchId == branchId);
            if (clusterItem != null)
            {
                OnClusterItemClick(clusterItem);
            }
        }

        /// <summary>
        /// Fades the clear button in or out only when its visibility actually changes, and greys
        /// the text when the box is empty.
        /// </summary>
        private void SearchEditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            Animation hideAnimation = AnimationUtils.LoadAnimation(Activity, Android.Resource.Animation.FadeOut);
            Animation showAnimation = AnimationUtils.LoadAnimation(Activity, Android.Resource.Animation.FadeIn);
            if ((sender as EditText)?.Text.Length > 0)
            {
                if (RemoveImageButton.Visibility != ViewStates.Visible)
                {
                    HideAndShowRemoveTextButton(showAnimation, ViewStates.Visible);
                }
                // Set the text to be black
                SearchEditText.SetTextColor(Color.Black);
            }
            else
            {
                if (RemoveImageButton.Visibility != ViewStates.Gone)
                {
                    HideAndShowRemoveTextButton(hideAnimation, ViewStates.Gone);
                }
                // Set the text to be gray
                SearchEditText.SetTextColor(Color.ParseColor("#7E7E7E"));
            }
        }

        /// <summary>
        /// The animation is assigned before the visibility change so the change plays it.
        /// </summary>
        private void HideAndShowRemoveTextButton(Animation animation, ViewStates state)
        {
            RemoveImageButton.Animation = animation;
            RemoveImageButton.Visibility = state;
        }

        /// <summary>
        /// Clearing the text fires TextChanged, which hides this button; the view model's search
        /// state and bounds are then dropped and the full store list is shown.
        /// </summary>
        private void RemoveImageButton_Click(object sender, EventArgs e)
        {
            SearchEditText.Text = "";
            // If the search edit text has lost focus, hide the keyboard
            if (!SearchEditText.HasFocus)
            {
                HideKeyboard();
            }

            ViewModel.RemoveSearchState();

            SearchResultsMapBounds = null;
            UpdateAdapter(ViewModel.Stores);
        }

        /// <summary>
        /// Search, Done and Unspecified actions run a search; an empty box is still marked handled
        /// but does nothing.
        /// </summary>
        private async void SearchEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Unspecified)
            {
                if (!string.IsNullOrEmpty(SearchEditText.Text))
                {
                    // The country suffix is added so the geocoder resolves the typed place within
                    // the United Kingdom.
                    string searchText = $"{SearchEditText.Text}, United Kingdom";
                    HideKeyboard();
                    (sender as EditText)?.ClearFocus();
                    // Null when geocoding fails or finds nothing, in which case distances are left
                    // as they were.
                    Position findAddress = await GetPositionFromAddress(searchText);

                    if (findAddress != null)
                    {
                        var findAddressLat = findAddress.Latitude;
                    
                        var findAddressLong = findAddress.Longitude;

                        if (findAddress != null)
                        {
                             // Distances are recomputed from the searched place instead of the
                             // user's location.
                             await ViewModel.CalculateDistancesFromPosition(findAddress);
                        }
                    }
                    StoreLocatorRecyclerView.SmoothScrollToPosition(0);
                }
                // Marks the action handled so the default editor action does not run.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pops and removes the store detail fragment, then gives the map and frame full size and
        /// clears padding; nothing happens when no store view is open.
        /// </summary>
        protected void RemoveStoreView()
        {
            if (StoreViewFragment != null)
            {
                ChildFragmentManager.PopBackStack();
                ChildFragmentManager.BeginTransaction().Remove(StoreViewFragment).Commit();
                StoreViewFragment = null;
                ViewModel.StoreViewOpen = false;
                if (MapViewContainerLayout != null)
                {
                    LinearLayout.LayoutParams mapLayoutParameter = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    MapView.LayoutParameters = mapLayoutParameter;
                    FrameLayout.LayoutParameters = mapLayoutParameter;
                    MapViewContainerLayout.SetPadding(0, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Chooses a target in order: the user's location, else the first 20 search results, else
        /// the filtered stores, else up to the first 600 stores.
        /// </summary>
        private void LocateMeImageButton_Click(object sender, EventArgs e)
        {
            if (ViewModel.CurrentLocation != null)
            {
                SetMapLocation(new LatLng(ViewModel.CurrentLocation?.Latitude ?? 0, ViewModel.CurrentLocation?.Longitude ?? 0), true);
            }
            else if (ViewModel.SearchStores != null)
            {
                ZoomToStores(ViewModel.SearchStores.Take(20));
            }
            else if (ViewModel.FilteredStores != null)
            {
                ZoomToStores(ViewModel.FilteredStores);
            }
            else if (ViewModel.Stores != null)
            {
                ZoomToStores(ViewModel.Stores.Take(600));
            }
        }

        /// <summary>
        /// The guard is cleared even when no dialog opens and is set again only by SortByOrder or
        /// the cancel handler.
        /// </summary>
        private void StoreSortButton_Click(object sender, EventArgs e)
        {
            if (processStoreSortButtonClick)
            {
                _singleOrderChoiceDialog = new SingleChoiceDialogFragment(_storeSortChoices, Activity, _currentSortOrder, "Choose Order");
                _singleOrderChoiceDialog.ChoiceSelected += SortByOrder;
                _singleOrderChoiceDialog.CancelSelected += SingleOrderChoiceDialog_CancelSelected;
                _singleOrderChoiceDialog.Show(FragmentManager, "sortSortButton");
            }
            processStoreSortButtonClick = false;
        }

        /// <summary>
        /// Unsubscribes from this dialog, records the choice as the new sort order, labels the
        /// button with it and re-sorts.
        /// </summary>
        private void SortByOrder(object sender, int choice)
        {
            _singleOrderChoiceDialog.ChoiceSelected -= SortByOrder;
            _currentSortOrder = choice;

            StoreSortButton.Text = _storeSortChoices[choice];
            SortStoreDataAndUpdateAdapter();
            processStoreSortButtonClick = true;
        }

        /// <summary>
        /// Fills the type names once, opens the type dialog and disables the button until a choice
        /// or cancel.
        /// </summary>
        private void StoreTypesButton_Click(object sender, EventArgs e)        
        {
            if (processStoreTypeButtonClick) 
            {
                if(_storeTypeChoices.Count == 0)
                {
                    // If StoresTypes is still null the list stays empty, and SortByStoreType will
                    // then ignore choices.
                    ViewModel.StoresTypes?.ForEach(storeType =>
                    {
                        _storeTypeChoices.Add(storeType.Name);
                    });
                }

                // The dialog's preselected item comes from the view model's current store type.
                _singleStoreTypeChoiceDialog = new SingleChoiceDialogFragment(_storeTypeChoices.ToArray(), Activity, ViewModel.CurrentStoreType, "Stores");
                _singleStoreTypeChoiceDialog.ChoiceSelected += SortByStoreType;
                _singleStoreTypeChoiceDialog.CancelSelected += SingleStoreTypeChoiceDialog_CancelSelected;
                _singleStoreTypeChoiceDialog.Show(FragmentManager, "sortTypeButton");
                StoreTypesButton.Enabled = false;
            }
            processStoreTypeButtonClick = false;
        }

        /// <summary>
        /// Applies a store-type choice: labels the button, stores the index as LastFilterChoice and
        /// in the view model, filters and re-sorts; with no type names loaded it does nothing and
        /// the button stays disabled.
        /// </summary>
        protected void SortByStoreType(object sender, int choice)
        {
            if (_storeTypeChoices.Count > 0)
            {
                _singleStoreTypeChoiceDialog.ChoiceSelected -= SortByStoreType;
                StoreTypesButton.Text = _storeTypeChoices[choice] ?? "All";

                // Any non-zero choice makes later UpdateAdapter calls use FilteredStores.
                LastFilterChoice = choice;
                ViewModel.CurrentStoreType = choice; 
                ViewModel.FilterStores(choice);

                // Sorting runs on whatever list the adapter holds at this point.
                SortStoreDataAndUpdateAdapter();
                StoreTypesButton.Enabled = true;
                processStoreTypeButtonClick = true;
            }
        }

        /// <summary>
        /// Unsubscribes and restores the button and guard, so the dialog can open again.
        /// </summary>
        protected void SingleStoreTypeChoiceDialog_CancelSelected(object sender, EventArgs e)
        {
            _singleStoreTypeChoiceDialog.CancelSelected -= SingleStoreTypeChoiceDialog_CancelSelected;
            StoreTypesButton.Enabled = true;
            processStoreTypeButtonClick = true;
        }

        /// <summary>
        /// Resets the sort guard; the ChoiceSelected subscription stays until a choice is made.
        /// </summary>
        protected void SingleOrderChoiceDialog_CancelSelected(object sender, EventArgs e)
        {
            _singleOrderChoiceDialog.CancelSelected -= SingleOrderChoiceDialog_CancelSelected;
            processStoreSortButtonClick = true;
        }

        /// <summary>
        /// Geocodes an address to its first match; RunSafe awaits the lookup, and the status check
        /// turns a faulted or cancelled lookup into null instead of throwing from Result.
        /// </summary>
        protected async Task<Position> GetPositionFromAddress(string address)
        {
            Geocoder coder = new Geocoder(Context);
            var findAddressTask = coder.GetFromLocationNameAsync(address, 1);
            await TaskRunner.RunSafe(findAddressTask);
            if(findAddressTask.IsCompleted && !findAddressTask.IsFaulted && !findAddressTask.IsCanceled)
            {
                // No match also gives null.
                var result = findAddressTask.Result.FirstOrDefault();
                if (result == null)
                {
                    return null;
                }
                else
                {
                    return new Position() { Latitude = result.Latitude, Longitude = result.Longitude };
                }
            }

            return null;
        }

        /// <summary>
        /// Dismisses both dialogs even after state has been saved; an exception, such as from a
        /// dialog never opened, is ignored and skips any dismissal after it.
        /// </summary>
        public override void DismissActiveDialogue()
        {
            try
            {
                _singleStoreTypeChoiceDialog.DismissAllowingStateLoss();
                _singleOrderChoiceDialog.DismissAllowingStateLoss();
            }
            catch (Exception)
            {
                // ignored
            }
        }

    }
}
