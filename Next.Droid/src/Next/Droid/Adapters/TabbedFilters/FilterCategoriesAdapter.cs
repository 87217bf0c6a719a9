/*
 * Supplies the list of filter categories from one of two kinds of view model, chosen by which
 * constructor built the adapter; when ViewModel is set, it is used over ViewModelV2 everywhere.
 * Each category is classed as a stock or non-stock filter. Both kinds inflate the same row layout
 * but bind through different holders. Stock rows are bound with whether the filter should show and
 * the max-selection flag. Non-stock rows get the collapsed state, the selected category position
 * and the cached count of stock filters.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using TelmeZo.ViewModels;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class FilterCategoriesAdapter : RecyclerView.Adapter
    {
        public SearchFilterViewModel ViewModel;
        public SearchFilterViewModelV2 ViewModelV2;

        public Action ShowFilterOptionsRecyclerView;
        public bool CollapsedView;

        /// <summary>
        /// Cached count of stock filters, set only in the constructors and by
        /// UpdateFirstNonStockItemPosition, so it goes stale if stock filters change without a
        /// call.
        /// </summary>
        private int firstNonStockItemPosition;

        /// <summary>
        /// Passed to non-stock rows on bind; a new value shows only once those rows are rebound.
        /// </summary>
        public int CategoryPosition = 0;

        private readonly IRecyclerViewClickListener itemListener;

        public FilterCategoriesAdapter(SearchFilterViewModel viewModel, IRecyclerViewClickListener recyclerViewClickListener)
        {
            ViewModel = viewModel;
            itemListener = recyclerViewClickListener;
            
            UpdateFirstNonStockItemPosition();
        }
        
        public FilterCategoriesAdapter(SearchFilterViewModelV2 viewModelV2, IRecyclerViewClickListener recyclerViewClickListener)
        {
            ViewModelV2 = viewModelV2;
            itemListener = recyclerViewClickListener;
            
            UpdateFirstNonStockItemPosition();
        }

        /// <summary>
        /// Zero when neither view model, or neither filter list, is present, so the list draws
        /// empty.
        /// </summary>
        public override int ItemCount => ViewModel?.SearchFilters?.Count ?? ViewModelV2?.SearchFilters?.Count ?? 0;

        public override int GetItemViewType(int position)
        {
            // ElementAtOrDefault returns null past the end, so an out-of-range position hands null
            // to IsStockFilter instead of throwing here.
            var isStockFilter = ViewModel != null
                ? SearchFilterViewModel.IsStockFilter(ViewModel?.SearchFilters?.ElementAtOrDefault(position))
                : SearchFilterViewModelV2.IsStockFilter(ViewModelV2?.SearchFilters?.ElementAtOrDefault(position));
            
            return isStockFilter ? (int)SearchFilterViewType.Stock : (int)SearchFilterViewType.NonStock;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case (int) SearchFilterViewType.Stock:
                    return new StockViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.filter_item, parent, false), itemListener);
                case (int) SearchFilterViewType.NonStock:
                    return new NonStockViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.filter_item, parent, false), itemListener);
                // GetItemViewType in this adapter yields only the two types above; this branch
                // covers any other value.
                default:
                    return new BaseTabbedFilterViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.filter_item, parent, false), itemListener);
            }
        }

        /// <summary>
        /// A holder that is neither stock nor non-stock falls through both switches and stays
        /// unbound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (ViewModel != null)
            {
                var searchFilter = ViewModel.SearchFilters?.ElementAtOrDefault(position);

                switch (holder)
                {
                    case NonStockViewHolder nonStockViewHolder:
                        nonStockViewHolder.UpdateUI(searchFilter, CollapsedView, CategoryPosition, firstNonStockItemPosition);
                        break;
                    case StockViewHolder stockViewHolder:
                        stockViewHolder.UpdateUI(
                            searchFilter, CollapsedView, ViewModel.ShouldShowFilter(searchFilter), ViewModel.ShouldShowMaxNotification);
                        break;
                }
            }
            else
            {
                var searchFilter = ViewModelV2.SearchFilters?.ElementAtOrDefault(position);

                switch (holder)
                {
                    case NonStockViewHolder nonStockViewHolder:
                        nonStockViewHolder.UpdateUI(searchFilter, CollapsedView, CategoryPosition, firstNonStockItemPosition);
                        break;
                    case StockViewHolder stockViewHolder:
                        stockViewHolder.UpdateUI(
                            searchFilter, CollapsedView, ViewModelV2.ShouldShowFilter(searchFilter), ViewModelV2.ShouldShowMaxNotification);
                        break;
                }
            }
        }

        /// <summary>
        /// Example: three stock filters set the field to 3, which NonStockViewHolder then receives
        /// alongside CategoryPosition.
        /// </summary>
        public void UpdateFirstNonStockItemPosition()
        {
            if (ViewModel != null)
            {
                firstNonStockItemPosition = ViewModel.GetNumberOfStockFilters();
                return;
            }
            
            firstNonStockItemPosition = ViewModelV2.StockSearchFilters.Count;
        }
    }
}
