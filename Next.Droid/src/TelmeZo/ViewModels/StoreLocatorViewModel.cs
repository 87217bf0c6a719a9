/*
 * Drives a store locator screen: it loads the store list and store types, asks for location
 * permission, reads the device position and works out a distance for each store. InitAsync runs
 * three steps in order, and the distance step needs both Stores and CurrentLocation from the first
 * two. It has two modes. Normally Stores is sorted in place. In search mode, distances from a
 * chosen position go onto copies kept in SearchStores, so Stores keeps the distances from the
 * device position. FilterStores then narrows either list by store type into FilteredStores.
 */
using System;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Models;
using System.Collections.Generic;
using Xamarin.Essentials;
using System.Threading.Tasks;
using TelmeZo.Infrastructure;
using AlmeTix.Shared.Infrastructure.Location;
using System.Linq;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace TelmeZo.ViewModels
{
    public class StoreLocatorViewModel : BaseViewModel
    {
        private bool _distancesGenerated;
        private List<StoreSummary> _searchStores;
        private List<StoreSummary> _filteredStores;
        private Position _currentLocation;
        private bool _searchModeActive;
        private List<StoreSummary> _stores;
        private List<StoreType> _storeTypes;
        private int _currentStoreType;
        private bool _googleApiConnectionFailed;

        private readonly ILocation _locationService;
        private readonly IStoreService _storeService;
        private readonly IEssentials _essentials;
        private readonly IUITestBackdoorService _uiTestBackdoorService;
        private readonly ILoggingProvider _loggingProvider;

        public bool StoreViewOpen { get; set; }

        public bool DistancesGenerated
        {
            get => _distancesGenerated;
            set => RaiseAndUpdate(ref _distancesGenerated, value);
        }

        public List<StoreSummary> SearchStores { get => _searchStores; set => RaiseAndUpdate(ref _searchStores, value); }
        public List<StoreSummary> FilteredStores { get => _filteredStores; set => RaiseAndUpdate(ref _filteredStores, value); }
        public Position CurrentLocation { get => _currentLocation; set => RaiseAndUpdate(ref _currentLocation, value); }
        /// <summary>
        /// The setter passes a value to RaiseAndUpdate only when it differs from the current one.
        /// </summary>
        public bool SearchModeActive { get => _searchModeActive; set { if (_searchModeActive != value) RaiseAndUpdate(ref _searchModeActive, value); } }
        public List<StoreSummary> Stores { get => _stores; set => RaiseAndUpdate(ref _stores, value); }
        public List<StoreType> StoresTypes { get => _storeTypes; set => RaiseAndUpdate(ref _storeTypes, value); }
        public int CurrentStoreType { get => _currentStoreType; set => RaiseAndUpdate(ref _currentStoreType, value); }
        public bool GoogleApiConnectionFailed { get => _googleApiConnectionFailed; set => RaiseAndUpdate(ref _googleApiConnectionFailed, value); }

        public StoreLocatorViewModel(ILocation locationService, 
                                     IStoreService storeService,
                                     IEssentials essentials,
                                     IUITestBackdoorService uiTestBackdoorService,
                                     ILoggingProvider loggingProvider)
        {
            ScreenName = "Store Locator";
            PixelScreenName = "storelocator";
            _locationService = locationService;
            _storeService = storeService;
            _essentials = essentials;
            _uiTestBackdoorService = uiTestBackdoorService;
            _loggingProvider = loggingProvider;
        }

        public override async Task InitAsync()
        {
            // The timers below are stopped only if all three steps finish without throwing.
            using (var busy = new Busy(this))
            {
                // Location comes first because GenerateDistanceValuesForAllStoreSummaries falls
                // back to CurrentLocation and returns early while it or Stores is null.
                await GetLocationAsync();
                await GetResultsAsync();
                await GenerateDistanceValuesForAllStoreSummaries();
            }
            _loggingProvider.StopTimerAction("Timer.Settings.StoreLocatorLoad.FullyLoaded");
            _loggingProvider.StopTimerAction("Timer.Settings.HomepageToStoreLocator.FullyLoaded");
            _loggingProvider.StopTimerAction("Timer.Settings.SettingsToStoreLocator.FullyLoaded");
        }

        public async Task GetResultsAsync()
        {
            try
            {
                var storeTask = _storeService.GetAllStoreSummaryDataAsync();
                var storeTypeTask = _storeService.GetAllStoreTypesAsync();

                // Both requests run at once. If either fails, WhenAll rethrows and the catch below
                // leaves Stores and StoresTypes as they were.
                await Task.WhenAll(new List<Task> { storeTask, storeTypeTask });

                var storeData = storeTask?.Result;
                var storeTypeData = storeTypeTask?.Result;
                // The two lists are assigned only as a pair, so one can't be updated without the
                // other.
                if (storeData != null && storeTypeData != null)
                {
                    Stores = storeData.Stores;
                    StoresTypes = storeTypeData.Types;
                }
            }
            catch (Exception e)
            {
                // The error is written to the console and swallowed. On a first load Stores then
                // stays null, and the distance step does nothing.
                Console.WriteLine(e);
            }
        }

        private async Task GetLocationAsync()
        {
            var permission = await RequestLocationPermission();
            // With this flag set, the location is fetched even when permission was not granted.
            var ignoreLocationDuringTest = _locationService.UseLocationDuringUITest();
            if (ignoreLocationDuringTest || permission == PermissionStatus.Granted)
            {
                // The position arrives through the LocationChanged callback, which sets
                // CurrentLocation and raises its change.
                await _locationService.TryGetLocationAsync(LocationChanged);
            }
        }

        private void LocationChanged(Position location) => CurrentLocation = location;

        public async Task CalculateDistancesFromPosition(Position position)
        {
            // A null position is ignored and leaves search mode as it is.
            if (position == null) return;
            // Search mode is set before generating, so the results go to cloned stores in
            // SearchStores rather than into Stores.
            SearchModeActive = true;
            await GenerateDistanceValuesForAllStoreSummaries(position);
        }

        public void RemoveSearchState()
        {
            // Stores still holds the distances from the device position, so leaving search mode
            // needs no new calculation.
            SearchStores = null;
            SearchModeActive = false;
        }

        private async Task<PermissionStatus> RequestLocationPermission()
        {
            // UI test runs skip the platform permission prompts entirely.
            if (_uiTestBackdoorService.IsUITest)
            {
                return PermissionStatus.Granted;
            }
            try
            {
                var s = await _essentials.CheckPermissionStatusAsync<Permissions.LocationWhenInUse>();
                // The user is prompted only when permission is not already granted, and the
                // rationale alert comes before the request.
                if (s != PermissionStatus.Granted)
                {
                    var showRationale = _essentials.ShouldShowPermissionRationale<Permissions.LocationWhenInUse>();
                    if (showRationale)
                    {
                        Alert.Show("Location Permission",
                            "Please allow 'Location' permission to determine your location.");
                    }

                    s = await _essentials.RequestPermissionAsync<Permissions.LocationWhenInUse>();
                }
                return s;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Unknown is not Granted, so GetLocationAsync fetches no location unless the
                // UI-test location flag is set.
                return PermissionStatus.Unknown;
            }
        }

        /// <summary>
        /// A non-null position overrides CurrentLocation as the point that distances are measured
        /// from.
        /// </summary>
        public async Task GenerateDistanceValuesForAllStoreSummaries(Position position = null)
        {
            using (var busy = new Busy(this))
            {
                List<StoreSummary> storesToCalculate;
                if (SearchModeActive)
                {
                    // Clones keep search distances and ordering from overwriting the StoreSummary
                    // objects held in Stores.
                    storesToCalculate = Stores?.Select(s => (StoreSummary)s.Clone()).ToList();
                }
                else
                {
                    storesToCalculate = Stores;
                }
                var stockPosition = position ?? CurrentLocation;

                // Returning here still disposes Busy, but DistancesGenerated is left unchanged.
                if (storesToCalculate == null || stockPosition == null) return;
                await Task.Run(() =>
                {
                    foreach (var store in storesToCalculate.ToList())
                    {
                        if (store.Details == null)
                        {
                            // Stores without details get distance 0, so the ascending sort puts
                            // them first.
                            store.Distance = 0;
                            continue;
                        }
                        var storePosition = new Position
                        {
                            Latitude = Convert.ToDouble(store.Details.Latitude),
                            Longitude = Convert.ToDouble(store.Details.Longitude)
                        };
                        var distance = _locationService.CalculateDistanceFromPosition(storePosition, stockPosition);
                        // The distance is scaled by 0.000621371, the metres-to-miles factor. For
                        // example, 1609.344 gives about 1.0.
                        store.Distance = Convert.ToDecimal(distance * 0.000621371f);
                    }

                    // When not in search mode this list is Stores itself, so the sort reorders
                    // Stores in place.
                    storesToCalculate.Sort((store1, store2) => store1.Distance.CompareTo(store2.Distance));
                });
                if (SearchModeActive)
                {
                    SearchStores = storesToCalculate;
                }
                else
                {
                    // The reference to Stores hasn't changed, so the change is raised by name so
                    // that the view picks up the new distances and order.
                    Raise("Stores");
                }
                DistancesGenerated = true;
            }
        }

        public void FilterStores(int choice)
        {
            CurrentStoreType = choice;
            // The choice is an index into StoresTypes and must be in range.
            var selectedType = StoresTypes[CurrentStoreType];

            // The exact name "All UK Stores" means no filter. The current list is raised again,
            // and FilteredStores keeps its previous contents.
            if (selectedType.Name == "All UK Stores")
            {
                if (SearchModeActive)
                {
                    Raise("SearchStores");
                    return;
                }
                Raise("Stores");
                return;
            }

            // SearchStores must be non-null here, which holds once a search has finished
            // generating distances.
            if (SearchModeActive)
            {
                // Every store with Details here needs a non-null StoreTypes collection.
                FilteredStores = SearchStores
                    .Where(s => s.Details != null && s.Details.StoreTypes.Any() &&
                                s.Details.StoreTypes.Contains(selectedType.Id))
                    .ToList();
                return;
            }
            // The filter keeps Stores' order, which is sorted by distance once distances have been
            // generated.
            FilteredStores = Stores
                .Where(s => s.Details != null && s.Details.StoreTypes.Any() && 
                            s.Details.StoreTypes.Contains(selectedType.Id))
                .ToList();
        }
    }
}
