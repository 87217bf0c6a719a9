/*
 * Shows sale and clearance search results on phones, with a filter fragment hosted in a side
 * container. The results view is inflated once and reused on later OnCreateView calls, and the
 * filter fragment is added only on that first inflation. When the results view model reports its
 * initial load, the filter view model loads its data from it. While resumed, the sort control is
 * wired to its click handler and an analytics message records sale or clearance mode.
 */
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using TelmeZo.Infrastructure;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Fragments.SearchResults
{
    public class SaleClearanceResultsPhoneFragment : SearchResultsBaseFragment
    {
        public override string FragmentNameIdentifier => "SaleClearanceResultsPhoneFragment";
        protected View SearchResultsView;
        protected override int LayoutResource => Resource.Layout.fragment_sale_and_clearance_results_phone;
        /// <summary>
        /// Read from the app value provider on every access, not fixed when the fragment is
        /// created.
        /// </summary>
        public override bool Queueable => _valueProvider.QueueOnSalePage;
        public override bool QueueIsDismissible => true;
        readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();

        private SaleClearanceFilterFragment saleClearanceFilterFragment;
        private IAnalyticsService _analyticsService;

        protected SaleClearanceResultsPhoneFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // LoadFilterData uses saleClearanceFilterFragment, which is only created in
            // OnCreateView, so this event must fire after the view has been built.
            ViewModel.InitialLoadComplete += LoadFilterData;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Caching the view keeps the same hierarchy and filter fragment when the view is
            // recreated, so the replace transaction below runs once.
            if (SearchResultsView is null)
            {
                SearchResultsView = base.OnCreateView(inflater, container, savedInstanceState);

                toolbar = SearchResultsView.FindViewById<ConstraintLayout>(Resource.Id.toolbar);

                AddBackToTopScrollBehaviour(container);

                if (saleClearanceFilterFragment == null)
                {
                    saleClearanceFilterFragment = new SaleClearanceFilterFragment(Context);
                }
                saleClearanceFilterFragment.DrawerIndicatorEnabled = true;

                var transaction = Activity.SupportFragmentManager.BeginTransaction();

                transaction.Replace(Resource.Id.search_results_filter_container, saleClearanceFilterFragment, "SaleClearanceFilterFragment");

                transaction.Commit();
            }

            return SearchResultsView;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribing here and unsubscribing in OnPause keeps one handler attached per resumed
            // period.
            sortTextView.Click += SortButton_Click;
            
            // If IsSaleClearance returns true the status sent is Clearance, otherwise Sale.
            _messageHub.PublishMessage(new AnalyticsMessage("PLP", new Dictionary<string, string>() { { "Status", ViewModel.IsSaleClearance() ? "Clearance" : "Sale" } }));
        }

        public override void OnPause()
        {
            base.OnPause();

            sortTextView.Click -= SortButton_Click;

            HideKeyboard();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public async void LoadFilterData()
        {
            // Hands the results view model to the filter view model's LoadData.
            await saleClearanceFilterFragment.ViewModel.LoadData(ViewModel);
        }

        protected override void ApplySort(object sender, int choice)
        {
            base.ApplySort(sender, choice);

            // The base sort runs first; this check stops further work when there is no view model
            // or search config.
            var config = ViewModel?.SearchConfig;

            if (config == null)
                return;

            var newSort = config.SearchResultsSortBy.FirstOrDefault(x => x.DisplayName == sortByChoiceArray[choice]);
        }

        protected override void AddBackToTopScrollBehaviour(ViewGroup container)
        {
            // In Dynamic mode the container's layout parameters are cast to
            // CoordinatorLayout.LayoutParams, so the container must sit in a CoordinatorLayout or
            // the cast throws; other modes use the base behaviour.
            if (DeviceDetail.Current.Client.AppMode == AppMode.Dynamic)
            {
                backToTopScrollingViewBehaviour = new SearchResultsBackToTopScrollingViewBehaviour();
                ((CoordinatorLayout.LayoutParams)container.LayoutParameters).Behavior = backToTopScrollingViewBehaviour;
            }
            else
            {
                base.AddBackToTopScrollBehaviour(container);
            }
        }
    }
}
