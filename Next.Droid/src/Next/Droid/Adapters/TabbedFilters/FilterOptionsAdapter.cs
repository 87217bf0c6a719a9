/*
 * Supplies the option rows for one filter category, the one picked by CategoryPosition. Search-bar
 * mode applies when IsBrands or IsSofaRangeAndShouldShowSearchBar is set. In that mode rows come
 * from a separate list fed through SetBrandsData, and row 0 becomes a search bar. Otherwise rows
 * are the options of the chosen category in ViewModel. Option rows read selection limits,
 * image-filter use and thumbnail data from the view model at bind time.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class FilterOptionsAdapter : RecyclerView.Adapter
    {
        public SearchFilterViewModel ViewModel;
        
        public int CategoryPosition { get; set; }

        public bool IsBrands { get; set; }
        
        public bool IsSofaRangeAndShouldShowSearchBar { get; set; }
        
        public bool HasSearchBarInOptions => IsBrands || IsSofaRangeAndShouldShowSearchBar;

        /// <summary>
        /// Created empty and afterwards changed only in place by SetBrandsData, so the reference
        /// the diff reads never changes.
        /// </summary>
        private List<FilterOption> brandFilterOptions;

        private readonly IRecyclerViewClickListener itemListener;

        public FilterOptionsAdapter(SearchFilterViewModel viewModel, IRecyclerViewClickListener itemListener)
        {
            ViewModel = viewModel;
            this.itemListener = itemListener;
            CategoryPosition = 0;

            brandFilterOptions = new List<FilterOption>();
        }

        /// <summary>
        /// Example: in search-bar mode with 5 entries the count is 5, that is a search bar at row 0
        /// and four options.
        /// </summary>
        public override int ItemCount =>
            HasSearchBarInOptions ? brandFilterOptions?.Count ?? 0
                                  : ViewModel.SearchFilters?.ElementAtOrDefault(CategoryPosition)?.FilterOptions?.Count ?? 0;
        
        /// <summary>
        /// Position 0 is the search bar only in search-bar mode; in the plain category list it is
        /// an ordinary option.
        /// </summary>
        public override int GetItemViewType(int position) => 
            (int) (position == 0 && HasSearchBarInOptions ? SearchFilterViewType.SearchBar : SearchFilterViewType.Option);

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case (int) SearchFilterViewType.Option:
                    return new OptionViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.filter_item, parent, false), itemListener);
                case (int) SearchFilterViewType.SearchBar:
                    return new SearchBarViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.resultsfilterer_search_bar, parent, false),
                        itemListener,
                        ViewModel.ShouldShowHorizontalFilter());
                default:
                    return new BaseTabbedFilterViewHolder(
                        LayoutInflater.From(parent.Context).Inflate(Resource.Layout.filter_item, parent, false), itemListener);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // In search-bar mode, entry 0 is also bound to the search bar, so its Value becomes
            // the search term shown.
            var optionData = HasSearchBarInOptions ? 
                                 brandFilterOptions?.ElementAtOrDefault(position)
                               : ViewModel?.SearchFilters?.ElementAtOrDefault(CategoryPosition)?.FilterOptions?.ElementAtOrDefault(position);

            switch (holder)
            {
                case OptionViewHolder optionHolder:
                    optionHolder.UpdateUI(optionData, ViewModel.ShouldShowMaxNotification, ViewModel.ShouldUseImageFilter(CategoryPosition, false),
                        ViewModel.SelectedFilter, ViewModel.SearchCategoryThumbnail);
                    break;
                case SearchBarViewHolder searchHolder:
                    // Any search-bar mode that is not brands gets the sofa range hint.
                    var hintText = IsBrands ? "Search Brands" : "Search Sofa Ranges";
                    searchHolder.UpdateSearchTerm(optionData?.Value, hintText);
                    break;
            }
        }

        public void SetBrandsData(List<FilterOption> newBrandFilterOptions)
        {
            // The diff must be taken before the list is cleared, because the callback is handed
            // the current list to compare against the new one.
            var diffResult = DiffUtil.CalculateDiff(new BrandListDiffCallback(brandFilterOptions, newBrandFilterOptions));

            brandFilterOptions.Clear();
            brandFilterOptions.AddRange(newBrandFilterOptions);
            // Dispatched after the list holds the new entries, so the counts the RecyclerView asks
            // for during the update match the diff.
            diffResult.DispatchUpdatesTo(this);
        }
    }
}
