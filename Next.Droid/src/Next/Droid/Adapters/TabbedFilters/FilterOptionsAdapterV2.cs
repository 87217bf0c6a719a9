/*
 * A RecyclerView adapter lists the options of one filter category from SearchFilterViewModelV2,
 * chosen by CategoryPosition. When HasSearchBarInOptions is true, rows come from a local brand
 * list that SetBrandsData fills, and row 0 is drawn as a search bar. Otherwise rows are read
 * straight from the view model's category options. Each view holder receives the same
 * IRecyclerViewClickListener, so taps and search edits flow back through it. SetBrandsData diffs
 * the old and new brand lists with BrandListDiffCallbackV2 and dispatches only the resulting
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using TelmeZo.ViewModels;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class FilterOptionsAdapterV2 : RecyclerView.Adapter
    {
        public SearchFilterViewModelV2 ViewModel;
        public int CategoryPosition { get; set; }
        public bool IsBrands { get; set; }
        public bool IsSofaRangeAndShouldShowSearchBar { get; set; }
        /// <summary>
        /// This flag switches ItemCount, GetItemViewType and OnBindViewHolder together between the
        /// view model's options and brandFilterOptions, so the adapter needs a refresh after
        /// IsBrands or IsSofaRangeAndShouldShowSearchBar changes.
        /// </summary>
        public bool HasSearchBarInOptions => IsBrands || IsSofaRangeAndShouldShowSearchBar;
        /// <summary>
        /// Filled only by SetBrandsData; in search mode, entry 0 backs the search-bar row and its
        /// Value becomes the search text.
        /// </summary>
        private List<FilterOption> brandFilterOptions;
        private IRecyclerViewClickListener itemListener;

        public FilterOptionsAdapterV2(SearchFilterViewModelV2 viewModel, IRecyclerViewClickListener itemListener)
        {
            ViewModel = viewModel;
            this.itemListener = itemListener;
            CategoryPosition = 0;
            brandFilterOptions = new List<FilterOption>();
        }

        public override int ItemCount
        {
            get {
                if (!HasSearchBarInOptions) {
                    // A null filter list, a CategoryPosition past the end, or null Options all
                    // produce 0 rows instead of throwing.
                    return ViewModel.SearchFilters?.ElementAtOrDefault(CategoryPosition)?.Options?.Count ?? 0;
                }
                return brandFilterOptions?.Count ?? 0;
            }
        }

        public override int GetItemViewType(int position)
        {
            // Example: brand list [SearchBar, Adidas, Nike] gives ItemCount 3, with position 0 as
            // the search bar and positions 1 and 2 as option rows.
            if (position == 0 && HasSearchBarInOptions) {
                return (int)SearchFilterViewType.SearchBar;
            }

            return (int)SearchFilterViewType.Option;          
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType) {
                case (int)SearchFilterViewType.Option:
                    var optionView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.tabbed_filter_option, parent, false);
                    return new OptionViewHolderV2(optionView, itemListener);

                case (int)SearchFilterViewType.SearchBar:
                    var searchBarView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_bar, parent, false);
                    // The sofa-layout flag is read once per holder, when the holder is created.
                    return new SearchBarViewHolder(searchBarView, itemListener, ViewModel.ShouldShowHorizontalFilter());

                default:
                    var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.tabbed_filter_option, parent, false);
                    return new BaseTabbedFilterViewHolder(view, itemListener);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var category = ViewModel?.SearchFilters?.ElementAtOrDefault(CategoryPosition);
            var option = category?.Options?.ElementAtOrDefault(position);

            // Positions line up one-to-one with the chosen list, so in search mode position 0
            // binds the placeholder entry and later positions bind real brands.
            var brand = !HasSearchBarInOptions ? option : brandFilterOptions.ElementAtOrDefault(position);
            string hint;
            switch (holder) {
                case OptionViewHolderV2 v:
                    v.UpdateUI(brand, ViewModel.ShouldShowMaxNotification, ViewModel.ShouldUseImageFilter(CategoryPosition, false), ViewModel.SelectedFilter, ViewModel.SearchCategoryThumbnail);
                    break;
                case SearchBarViewHolder v:
                    // The English phrase is passed to UpdateSearchTerm, which translates it before
                    // showing it as the hint.
                    hint = IsBrands ? "Search Brands" : "Search Sofa Ranges";
                    v.UpdateSearchTerm(brand?.Value, hint);
                    break;
            }
        }

        public void SetBrandsData(List<FilterOption> newBrandFilterOptions)
        {
            // The diff must run before Clear, because the callback holds this same list instance
            // as its old list; clearing first would make the old and new lists identical and no
            // updates would be dispatched.
            var diffBrandResult = DiffUtil.CalculateDiff(new BrandListDiffCallbackV2(brandFilterOptions, newBrandFilterOptions));
            brandFilterOptions.Clear();
            brandFilterOptions.AddRange(newBrandFilterOptions);
            // Updates are dispatched after the contents are replaced, so any rebinds they trigger
            // read the new entries.
            diffBrandResult.DispatchUpdatesTo(this);
        }
    }
}
