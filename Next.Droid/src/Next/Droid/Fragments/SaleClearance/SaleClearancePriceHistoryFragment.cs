/*
 * Shows a list of price history entries in a vertical RecyclerView, with translated and styled
 * column headers and a styled separator, and slides in from and out to the bottom. The caller must
 * set PriceHistoryList before the view is created, because OnCreateView hands that list to the
 * adapter once. While the fragment is resumed, primary navigation is hidden and toolbar scrolling
 * is turned on. OnStop turns scrolling off again through the hosting activity.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.ProductPage;
using Next.Droid.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using TelmeZo.ViewModels;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.SaleClearance
{
    public class SaleClearancePriceHistoryFragment : BaseViewModelFragment<BaseViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_pricehistoryitem;
        protected override bool ShouldRetainInstance => false;

        public override string Title => Context.GetString(Resource.String.Twice_marked_down_title);

        /// <summary>
        /// Defaults to an empty array so the adapter never receives null. Assign it before
        /// OnCreateView, because the adapter is built from whatever list is held at that moment.
        /// </summary>
        public IReadOnlyList<PriceHistory> PriceHistoryList { get; set; } = Array.Empty<PriceHistory>();

        /// <summary>
        /// Both services are resolved from the shared container when the fragment is constructed,
        /// and GetRequiredService throws if either is not registered by then.
        /// </summary>
        private readonly IControlStyleProvider styleProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly IAndroidLabelStyleApplicator labelApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        private RecyclerView priceHistoryRecyclerView;
        private PriceHistoryItemAdapter priceHistoryItemAdapter;

        public SaleClearancePriceHistoryFragment() 
        {
            AnimationResource = Resource.Animation.abc_slide_in_bottom;
            ExitAnimationResource = Resource.Animation.abc_slide_out_bottom;
        }

        public override void OnResume()
        {
            base.OnResume();
            HidePrimaryNavigation = true;
            // When ToolbarController is null, no scrolling change is made here.
            ToolbarController?.ToggleToolbarScrolling(true);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            TextView headerPriceFirstTextView = rootView.FindViewById<TextView>(Resource.Id.price_date_first_textview);
            TextView headerPriceSecondTextView = rootView.FindViewById<TextView>(Resource.Id.price_second_textview);

            priceHistoryRecyclerView = rootView.FindViewById<RecyclerView>(Resource.Id.priceHistoryRecyclerView);
            priceHistoryItemAdapter = new PriceHistoryItemAdapter(Context, PriceHistoryList);
            priceHistoryRecyclerView.SetAdapter(priceHistoryItemAdapter);

            headerPriceFirstTextView.Translate();
            headerPriceSecondTextView.Translate();
            labelApplicator.ApplyStyle(headerPriceFirstTextView, "PriceHistoryDateHeader");
            labelApplicator.ApplyStyle(headerPriceSecondTextView, "PriceHistoryPriceHeader");

            var priceHistorySeparatorStyle = styleProvider.GetStyle<ViewControlStyle>("PriceHistorySeparator");

            View priceHistorySeparatorView = rootView.FindViewById<View>(Resource.Id.price_history_separator);
            // The separator keeps its layout-defined background unless the style supplies a
            // colour.
            if (priceHistorySeparatorStyle.BackgroundColour != null)
            {
                priceHistorySeparatorView.SetBackgroundColor(priceHistorySeparatorStyle.BackgroundColour.Value.ToAndroid());
            }

            // The object initializer runs after the constructor, so ReverseLayout ends up false
            // and items are laid out top to bottom. With StackFromEnd off, they are anchored to
            // the top.
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Context, LinearLayoutManager.Vertical, true)
            {
                StackFromEnd = false,
                ReverseLayout = false
            };
            priceHistoryRecyclerView.SetLayoutManager(linearLayoutManager);
            return rootView;
        }

        /// <summary>
        /// Scrolling is switched off only when the host is a StartPhoneActivity; other hosts are
        /// left unchanged.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            (Activity as StartPhoneActivity)?.ToggleToolbarScrolling(false);
        }
    }
}
