/*
 * Forms the base of a store detail fragment that receives the user's position and a branch id when
 * constructed and requests that branch's details in OnCreate. From OnStart onward it watches
 * SelectedStore: each change recomputes the store's distance in miles and lets the subclass
 * refresh its UI. Subclasses supply SetupUI, which runs from OnCreateView, and
 * UpdateAdapterAndInfo. They can call StoreGetDirections to open a map app.
 */
using System;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Views;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Models;

namespace Next.Droid.Fragments.StoreLocator
{
    public abstract class StoreLocatorStoreViewBaseFragment : BaseViewModelFragment<StoreLocatorStoreViewModel>
    {
        /// <summary>
        /// May be null. Both the directions URI and the distance calculation check for that.
        /// </summary>
        protected Position currentLocation;
        private string branchId;

        public StoreLocatorStoreViewBaseFragment(Position currentLocation, string branchId)
        {
            this.currentLocation = currentLocation;
            this.branchId = branchId;
        }

        public override void OnStart()
        {
            base.OnStart();
            HidePrimaryNavigation = true;

            // Distance is recalculated before the subclass refresh, so UpdateAdapterAndInfo sees
            // the updated Distance.
            ViewModel.WatchProperty(nameof(StoreLocatorStoreViewModel.SelectedStore), () =>
            {
                GenerateDistanceValuesForStore(ViewModel.SelectedStore);
                UpdateAdapterAndInfo();
            });

            // Runs immediately as well as on each change. It can therefore run before the details
            // request has finished.
            UpdateAdapterAndInfo();
        }

        /// <summary>
        /// Being async void, OnCreate returns as soon as the await begins. Later lifecycle steps do
        /// not wait for the store details.
        /// </summary>
        public override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RetainInstance = false;

            await ViewModel.GetStoreDetailsForBranchId(branchId);
        }

        protected override bool ShouldRetainInstance => false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            SetupUI(view);

            return view;
        }

        protected abstract void SetupUI(View view);

        /// <summary>
        /// Builds a geo URI from the selected store's coordinates. Invariant formatting keeps '.'
        /// as the decimal separator in every locale. For example, a location of 51.5,-0.1 and a
        /// store at 52.2,0.1 give geo:51.5,-0.1?q=52.2,0.1. Without a location, the URI starts at
        /// geo:0,0.
        /// </summary>
        protected void StoreGetDirections()
        {
            Android.Net.Uri gmmIntentUri;

            if (currentLocation == null)
            {
                // Launch google map with just the destination if we don't have a current location
                gmmIntentUri = Android.Net.Uri.Parse(FormattableString.Invariant(
                                             $"geo:0,0?q={ViewModel.SelectedStore.Details.Latitude},{ViewModel.SelectedStore.Details.Longitude}"));
            }
            else
            {
                // Launch google map with an initial location and destination
                gmmIntentUri = Android.Net.Uri.Parse(FormattableString.Invariant(
                                             $"geo:{currentLocation.Latitude},{currentLocation.Longitude}?q={ViewModel.SelectedStore.Details.Latitude},{ViewModel.SelectedStore.Details.Longitude}"));
            }

            var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
            StartActivity(mapIntent);
        }

        protected abstract void UpdateAdapterAndInfo();

        /// <summary>
        /// Sets Distance only when the location, the store and its details are all present;
        /// otherwise the existing value is kept. DistanceBetween writes metres into distance[0].
        /// For example, 1609 m × 0.000621371 ≈ 1.0 mile.
        /// </summary>
        private void GenerateDistanceValuesForStore(StoreSummary selectedStore)
        {
            if (currentLocation != null)
            {
                if (selectedStore != null)
                {
                    if (selectedStore.Details != null)
                    {
                        var distance = new float[1];
                        Location.DistanceBetween(
                                                 currentLocation.Latitude, currentLocation.Longitude,
                                                 (double)selectedStore.Details.Latitude, (double)selectedStore.Details.Longitude,
                                                 distance
                                                );
                        // Convert the distance from metres to miles
                        double distanceRatio = 0.000621371;
                        selectedStore.Distance = (decimal)(distance[0] * distanceRatio);
                    }
                }
            }
        }
    }
}
