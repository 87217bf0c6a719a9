/*
 * Backs the search filter screen by working on a copy of a SearchViewModelV2's filters, sorting,
 * criteria URL and result count, which LoadData takes. Each option toggle or price change becomes
 * a new criteria URL. In a modal the filters are re-queried in place through GetFiltersAsync;
 * otherwise the URL goes to the GetResults callback. Sale event searches keep their selections as
 * a set of (name, value) pairs and build URLs from that set, while other searches flip Selected
 * flags on a cloned filter list and ask the search view model to rebuild the URL. A snapshot taken
 * on the first LoadData is the baseline that IsApplyFilterEnabled compares against, and further
 * helpers group brand options, pick layouts, cache state and send analytics.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Akavache;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TelmeZo.Extensions;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent.Search;
using SearchResponse = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchResponse;
using EnrichedFiltersResponse = AlmeTix.Shared.Models.EnrichedFiltersResponse;
using SearchCategoryThumbnail = AlmeTix.Shared.Models.SearchCategoryThumbnail;

#endregion

namespace TelmeZo.ViewModels
{
    public class SearchFilterViewModelV2 : BaseViewModel
    {
        /// <summary>
        /// Baseline set only on the first LoadData call. _previousSearchFilters is what
        /// HaveFiltersChanged compares the current filters against, so later LoadData calls do not
        /// move this baseline.
        /// </summary>
        private string _previousCriteriaUrl;
        private List<Filter> _previousSearchFilters;
        private int _previousTotalResults;
        /// <summary>
        /// Current sale event selections as (filter name, option value) pairs.
        /// BuildSaleEventSearchUrl toggles one pair per click and builds the URL from the whole
        /// set, so selections persist across clicks until the set is cleared. Tuples compare by
        /// value, so a pair is never held twice.
        /// </summary>
        private HashSet<(string? Name, string? Value)> _appliedSaleEventFilters =
            new HashSet<(string? Name, string? Value)>();

        private readonly IClientSession _clientSession;
        private readonly IAnalyticsService _analyticsService;
        private readonly ILoggingProvider _loggingProvider;
        private readonly ICatalogueService _catalogueService;
        private readonly IAppValueProvider _valueProvider;
        private readonly IStringProvider _stringProvider;
        /// <summary>
        /// Assigned in LoadData. GetFiltersAsync, GetCriteriaUrlForFilterOption, PriceRangeChange
        /// and ClearFiltersAsync all read from it, so LoadData has to run before any of them.
        /// </summary>
        private SearchViewModelV2 _searchViewModel;

        /// <summary>
        /// Receives a criteria URL and a flag. FilterSelectedAsync passes true unless the search is
        /// a sale event, and ApplySelection always passes false.
        /// </summary>
        public Action<string, bool> GetResults { get; set; }

        /// <summary>
        /// Raised by GetFiltersAsync when the search task completes successfully but yields a null
        /// response.
        /// </summary>
        public Action NoResults { get; set; }

        public SearchType SearchType { get; set; }

        /// <summary>
        /// Names of expanded filter panels. TidyExpandedArrays removes names that no longer match
        /// any filter name, and the list is cached across recycling.
        /// </summary>
        public List<string> ExpandedPanels { get; set; } = new List<string>();

        public List<string> ExpandedOptions { get; set; } = new List<string>();

        /// <summary>
        /// Read only by the analytics string builders and ApplyFiltersAnalyticsEvent in this class,
        /// and emptied by ClearAllFiltersAnalyticsEvent.
        /// </summary>
        public List<Filter>
            SelectedFilters = new List<Filter>();

        /// <summary>
        /// Built by GetSortedFilterOptions as ordered sections: an optional top-five popularity
        /// section, one section for names starting with a digit, then one section per letter A to
        /// Z. UpdateFilteredBrands flattens these sections back into one list.
        /// </summary>
        public List<List<FilterOption>> SortedFilterOptions { get; set; }

        /// <summary>
        /// Output of UpdateFilteredBrands. On Android its first entry may be a "SearchBar" pseudo
        /// option carrying the search term rather than a real brand.
        /// </summary>
        public List<FilterOption> FilteredBrandOptions { get; set; }

        /// <summary>
        /// Sort value copied from the search view model in LoadData (empty when there is no
        /// sorting), and passed into each sale event query.
        /// </summary>
        public string SortOption { get; set; } = null;

        public string SelectedFilter { get; set; } = null;

        public SearchCategoryThumbnail SearchCategoryThumbnail { get; set; } = null;

        /// <summary>
        /// Resolved from the global Ioc container at construction time rather than through the
        /// constructor parameters.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        /// <summary>
        /// Stays true until the first LoadData, which uses it to take the baseline snapshot exactly
        /// once per instance.
        /// </summary>
        private bool _isInitialLoad = true;

        /// <summary>
        /// Overwritten by ShouldShowHorizontalFilter when a matching horizontal filter config is
        /// found. Otherwise it keeps its last value, starting at 1.
        /// </summary>
        public int PriceFilterPickerStepSize { get; private set; } = 1;

        public SearchFilterViewModelV2(
            IClientSession clientSession,
            IAnalyticsService analyticsService,
            ILoggingProvider loggingProvider,
            ICatalogueService catalogueService,
            IAppValueProvider valueProvider,
            IStringProvider stringProvider)
        {
            _analyticsService = analyticsService;
            _clientSession = clientSession;
            _loggingProvider = loggingProvider;
            _catalogueService = catalogueService;
            _valueProvider = valueProvider;
            _stringProvider = stringProvider;
        }

        private string _criteriaUrl;

        /// <summary>
        /// Updated before each filter search, by FilterSelectedAsync with an option, by
        /// PriceRangeChange and by the sale branch of ClearFiltersAsync, so each new selection
        /// builds on the previous URL.
        /// </summary>
        public string CriteriaUrl
        {
            get => _criteriaUrl;
            set => _criteriaUrl = value;
        }

        /// <summary>
        /// Stores the last result of a sale event search. We use this to decipher the current selection state of sale event filters.
        /// </summary>
        public SearchResponse LastSaleSearchedResponse { get; set; }

        private Sorting _searchSorting;

        /// <summary>
        /// Replaced by the response's sorting after each successful GetFiltersAsync.
        /// </summary>
        public Sorting SearchSorting
        {
            get => _searchSorting;
            set => _searchSorting = value;
        }

        private List<Filter> _searchFilters;

        /// <summary>
        /// Only writes through this setter go through RaiseAndUpdate. LoadData and
        /// RemovePriceSliderOption write the backing field directly and bypass it.
        /// </summary>
        public List<Filter> SearchFilters
        {
            get => _searchFilters;
            set => RaiseAndUpdate(ref _searchFilters, value);
        }

        /// <summary>
        /// Recomputed on every read by HaveFiltersChanged against the first-load snapshot.
        /// </summary>
        public bool IsApplyFilterEnabled => HaveFiltersChanged();

        public int TotalResults { get; set; }

        public bool IsModal { get; set; }

        /// <summary>
        /// Get the count of currently selected <see cref="FilterOption"/> from the <see cref="SearchFilters"/>, plus one
        /// when a price range is applied
        /// </summary>
        public int SelectedFilterCount
        {
            get
            {
                // A price filter counts as applied when it carries more than two options. Example:
                // two selected colour options plus a "price" filter with three options gives 2 + 1
                // = 3. The name match is on the lower-cased name.
                var hasAppliedPriceRange = SearchFilters?.FirstOrDefault(obj => obj.Name.ToLower() == "price")?.Options?.Count > 2;
                return (SearchFilters?.SelectMany(x => x.Options ?? new List<FilterOption>()).Count(y => y.Selected) ?? 0) + (hasAppliedPriceRange ? 1 : 0);
            }
        }

        /// <summary>
        /// True once SelectedFilterCount reaches ten, with the price bonus included.
        /// </summary>
        public bool ShouldShowMaxNotification => SelectedFilterCount >= 10;

        public string ViewResultsTitle
        {
            get
            {
                // Only the en-gb language uses the ViewTotalResults format string. Other languages
                // append the count after the ViewResults text, e.g. "<ViewResults> 42" for 42
                // results. With no selection, both branches show plain ViewResults.
                if (_clientSession.Country?.SelectedLanguage?.LanguageCode.Equals("en-gb", StringComparison.OrdinalIgnoreCase) == true)
                {
                    return SelectedFilterCount > 0 ? string.Format(_stringProvider.ViewTotalResults, TotalResults) : _stringProvider.ViewResults;
                }
                else
                {
                    return SelectedFilterCount > 0 ? $"{_stringProvider.ViewResults} {TotalResults}" : _stringProvider.ViewResults;
                }
            }
        }

        private bool IsFilterSelected(string filterName)
        {
            // Checks only the first option of the named filter. The result is false when the
            // filter is missing, has no options, or the filter list is null.
            return _searchFilters?.FirstOrDefault(x => filterName.Equals(x.Name, StringComparison.OrdinalIgnoreCase))
                ?.Options?.ElementAtOrDefault(0)?.Selected ?? false;
        }

        public bool ShouldShowFilter(Filter filterToShow)
        {
            // Hides a single-option true/false filter when any selected single-option true/false
            // filter lists that option's Value in IncompatibleWith; every other filter is shown.
            // Example: if the selected option's IncompatibleWith holds "new", a filter whose only
            // option value is "new" is hidden.
            bool shouldRemove = false;
            if (filterToShow != null && filterToShow.Type == FilterType.TrueFalse)
            {
                if (filterToShow.Options != null && filterToShow.Options.Count == 1)
                {
                    foreach (Filter filter in SearchFilters)
                    {
                        if (filter.Type == FilterType.TrueFalse)
                        {
                            if (filter.Options != null && filter.Options.Count == 1 && filter.Options[0].Selected &&
                                (filter.Options[0].IncompatibleWith ?? new List<string>()).Contains(
                                    filterToShow.Options[0].Value))
                            {
                                shouldRemove = true;
                            }
                        }
                    }

                    return !shouldRemove;
                }
            }

            return true;
        }

        public bool ShouldShowFilterOption(Filter filter, FilterOption filterOption)
        {
            // Returns true for every filter and option, so no option is hidden by this check.
            bool shouldShow = true;
            return shouldShow;
        }

        public void LoadData(SearchViewModelV2 searchViewModel)
        {
            // The baseline is copied only on the first call. Later calls refresh the working state
            // but keep comparing against the state the screen opened with.
            if (_isInitialLoad)
            {
                _previousCriteriaUrl = searchViewModel.CriteriaUrl; 
                _previousSearchFilters = searchViewModel.SearchFilters?.Clone() ?? new List<Filter>();
                _previousTotalResults = searchViewModel.SearchResponse?.TotalResults ?? 0;
                _isInitialLoad = false;
            }
            SearchType = searchViewModel.SearchType;
            _searchViewModel = searchViewModel;

            _criteriaUrl = searchViewModel.CriteriaUrl ?? string.Empty;
            _searchSorting = searchViewModel.SearchSorting;
            // Clones the filters so that toggles made here do not alter the search view model's
            // list until a new search result is assigned.
            _searchFilters = searchViewModel.SearchFilters?.Clone() ?? new List<Filter>();
            TotalResults = searchViewModel.SearchResponse?.TotalResults ?? 0;
            SortOption = searchViewModel.SearchSorting?.Selected ?? string.Empty;
            // Runs after the new filters are in place so that it checks the expanded names against
            // them.
            TidyExpandedArrays();
            // Sale clearance searches drop their price filter here, and again after every
            // GetFiltersAsync, because each response can bring it back.
            if (SearchType.IsSaleClearance())
            {
                RemovePriceSliderOption();
            }
            // Logging only; the duplicates stay in the list.
            CheckDuplicateFilters();
        }

        private void RemovePriceSliderOption()
        {
            // Removes the last filter whose lower-cased name contains "price". When none matches,
            // FindLast returns null and List.Remove(null) leaves the list unchanged.
            if (_searchFilters != null)
            {
                var filter = _searchFilters.FindLast((y) => y.Name.ToLower().Contains("price"));
                _searchFilters.Remove(filter);
            }
        }

        /// <summary>
        /// Ensures that the path section of the criteriaurl does not exceed 90 chars.
        /// Android chokes on long URIs with a RuntimeException and i.e. EVA urls can exceed 90 chars easily.
        /// </summary>
        /// <param name="value">The value to get shortened if required.</param>
        /// <returns>The possibly shortened value.</returns>
        private static string ReduceLongValueIfNeeded(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            const int MaxLength = 90;

            // Example: a 120-character value comes back as its first 90 characters. A value of 90
            // characters or fewer is returned unchanged.
            if (value.Length > MaxLength)
            {
                value = value.Substring(0, MaxLength);
            }

            return value;
        }

        /// <summary>
        /// Retrieves the search filters based on the provided criteria URL and updates the view model with the filtered results.
        /// </summary>
        /// <param name="criteriaUrl">The URL containing the search criteria.</param>
        /// <param name="excludeResults">Whether to exclude results in the query response</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task GetFiltersAsync(string criteriaUrl, bool excludeResults = false)
        {
            // The Busy scope covers the whole request and is disposed when the using block exits.
            using (new Busy(this))
            {
                // The task is null when LoadData has not supplied a search view model, and the
                // later IsCompletedSuccessfully pattern then skips all updates.
                var searchTask = _searchViewModel?.GetSearchAsync(criteriaUrl, SearchType, false, false);

                await TaskRunner.RunSafe(searchTask);

                // Only a successfully completed task is read. A faulted, cancelled or null task
                // leaves filters, sorting and TotalResults as they were.
                if (searchTask is { IsCompletedSuccessfully: true })
                {
                    SearchResponse response = searchTask?.Result;
                    if (response != null)
                    {
                        TotalResults = response?.TotalResults ?? 0;

                        List<Filter> filters = SearchFilters.Clone();
                        // Union keeps the current filters in order and then appends response
                        // filters that SearchFilterCompare does not match to an existing one, so
                        // filters the user already sees keep their positions.
                        filters = filters.Union(response.Filters.Clone(), new SearchFilterCompare()).ToList();

                        // Reorders the list so that true/false (stock) filters come first and the
                        // rest follow, keeping the relative order within each group.
                        List<Filter> stockFilters = filters.Where(group => IsStockFilter(group)).ToList();

                        List<Filter> nonStockFilters = filters.Where(group => !IsStockFilter(group)).ToList();

                        if (stockFilters != null && nonStockFilters != null)
                        {
                            stockFilters.AddRange(nonStockFilters);
                        }

                        filters = stockFilters;

                        // Every non-isort filter is first hidden and emptied. Any response filter
                        // with an exactly equal DisplayName then re-shows it and lends it the
                        // response's option list object. Filters missing from the response stay in
                        // the list but hidden and empty. The isort filter keeps its options unless
                        // the response has one with the same DisplayName.
                        foreach (Filter filter in filters)
                        {
                            if (!filter.Name.Equals("isort", StringComparison.OrdinalIgnoreCase))
                            {
                                filter.Display = false;
                                filter.Options?.Clear();
                            }

                            foreach (Filter resFilter in response.Filters)
                            {
                                if (filter.DisplayName == resFilter.DisplayName)
                                {
                                    filter.Display = true;
                                    filter.Options = resFilter.Options;
                                }
                            }
                        }

                        // Assigning through the property, rather than the field, raises the change
                        // notification for the rebuilt list.
                        SearchFilters = filters;

                        // update the sorting if required to reflect the app selected sorting criteria
                        SearchSorting = response.Sorting;

                        if (SearchType.IsSaleClearance())
                        {
                            RemovePriceSliderOption();
                        }

                        // Kept so the sale event selection state can be read from the latest sale
                        // search.
                        LastSaleSearchedResponse = response;
                    }
                    else
                    {
                        // Reassigns the current list through the setter and then notifies the
                        // NoResults callback.
                        SearchFilters = _searchFilters;
                        NoResults?.Invoke();
                    }
                }
            }
        }

        private bool HaveFiltersChanged()
        {
            // The first Integer-type filter is treated as the price filter on both sides. Any
            // difference in Min, Max, SelectedMin or SelectedMax counts as a change, including one
            // side having no such filter.
            var priceFilter = SearchFilters?.FirstOrDefault(f => f.Type == FilterType.Integer);
            var lastRequestPriceFilter = _previousSearchFilters?.FirstOrDefault(f => f.Type == FilterType.Integer);

            bool isTrueFilterTypeChanged;
            if (priceFilter?.Min == lastRequestPriceFilter?.Min &&
                priceFilter?.Max == lastRequestPriceFilter?.Max &&
                priceFilter?.SelectedMin == lastRequestPriceFilter?.SelectedMin &&
                priceFilter?.SelectedMax == lastRequestPriceFilter?.SelectedMax)
            {
                isTrueFilterTypeChanged = false; // No change in price filter
            }
            else
            {
                isTrueFilterTypeChanged = true; // Price filter changed
            }

            // Selected options on both sides are ordered by name, so the comparison ignores which
            // filter they came from and their original order. SequenceEqual with
            // FilterOptionComparer also needs equal counts. Example: baseline has "Red" selected
            // and the user deselects it, giving an empty list against ["Red"], so the result is
            // true.
            var filters = SearchFilters
                ?.SelectMany(x => x.Options ?? new List<FilterOption>())
                .Where(y => y.Selected).OrderBy(f => f.Name).ToList();
            var previousFilters = _previousSearchFilters?.SelectMany(x => x.Options ?? new List<FilterOption>())
                .Where(y => y.Selected)
                .OrderBy(f => f.Name).ToList();
            // When SearchFilters is null, the option comparison counts as unchanged and only the
            // price check decides.
            var shouldUpdate = filters is not null && !filters.SequenceEqual(previousFilters ?? new List<FilterOption>(), new FilterOptionComparer());
            return shouldUpdate || isTrueFilterTypeChanged;
        }
        
        /// <summary>
        /// Get the duplicate filter and send a analytics/crashlytics  
        /// </summary>
        private void CheckDuplicateFilters()
        {
            // SearchFilters is always non-null after LoadData, which assigns a clone or an empty
            // list. Within each filter, options are grouped by Name ignoring case, and each group
            // of two or more is logged once. Example: options "Blue" and "blue" with values b1 and
            // b2 in filter Colour log "Colour | Blue (b1, b2)", where the key is the first name
            // met.
            foreach (Filter sf in SearchFilters)
            {
                IEnumerable<IGrouping<string, FilterOption>> duplicates = sf.Options?
                    .GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
                    .Where(x => x.Count() > 1);
                if (duplicates != null)
                {
                    foreach (IGrouping<string, FilterOption> grp in duplicates)
                    {
                        string key = grp.Key;
                        string duplicateNames = string.Join(", ", grp.Select(x => x.Value));

                        _loggingProvider.TrackContentIssue("content", "filter_option_duplicate_name", new Dictionary<string, string>
                        {
                            { "text", $"{sf.Name} | {key} ({duplicateNames})" },
                            { "url", CriteriaUrl },
                            { "lang", _clientSession.Country?.SelectedLanguage.LanguageCode ?? string.Empty }
                        });
                    }
                }
            }
        }

        private int GetNumberOfStockFilters()
        {
            // Counts true/false filters and returns 0 when SearchFilters is null.
            int stockFiltersCount = 0;

            if (SearchFilters != null)
            {
                foreach (Filter filter in SearchFilters)
                {
                    if (IsStockFilter(filter))
                    {
                        stockFiltersCount++;
                    }
                }
            }

            return stockFiltersCount;
        }

        /// <summary>
        /// Invokes the search using the given URL and updates the search filters and sorting
        /// </summary>
        /// <param name="criteriaUrl">The criteria url to use</param>
        /// <returns>A task that represents an asynchronous operation</returns>
        public async Task FilterSelectedAsync(string criteriaUrl)
        {
            // In a modal the filters are re-queried and rebuilt in place through GetFiltersAsync;
            // otherwise the URL goes to the GetResults callback. The flag is true for every search
            // that is not a sale event, including when no search view model is set.
            if (this.IsModal)
            {
                await this.GetFiltersAsync(
                    criteriaUrl,
                    _searchViewModel?.SearchType.IsSaleEvent() != true);
            }
            else
            {
                GetResults?.Invoke(criteriaUrl, _searchViewModel?.SearchType.IsSaleEvent() != true);
            }
        }

        public async Task FilterSelectedAsync(FilterOption filterOption, string filterCategory = "")
        {
            // Sort changes (category "isort") send no filter analytics event.
            if (!string.Equals(filterCategory, "isort", StringComparison.OrdinalIgnoreCase))
            {
                // The key reflects the state before the toggle: an unselected option logs
                // "filter_option_select". A null option makes the comparison false and logs
                // "filter_option_deselect" with an empty name, which is what ClearFiltersAsync's
                // (null, null) call produces.
                string key = filterOption?.Selected == false ? "filter_option_select" : "filter_option_deselect";
                var paramaters = new Dictionary<object, object> { { key, filterOption?.Name ?? string.Empty } };
                if (!string.IsNullOrEmpty(filterCategory))
                    paramaters.Add("expanded_filter", filterCategory);

                _analyticsService.SendEventToFirebase("filter",paramaters);
            }

            // Stored before the search so that the next selection builds on this URL.
            CriteriaUrl = GetCriteriaUrlForFilterOption(filterOption);

            await FilterSelectedAsync(CriteriaUrl);
        }

        public string GetCriteriaUrlForFilterOption(FilterOption filterOption)
        {
            // A null option changes nothing and returns the current URL unchanged.
            if (filterOption == null)
            {
                return CriteriaUrl ?? string.Empty;
            }
            // Toggling happens on this clone, so the displayed SearchFilters stay as they are
            // until GetFiltersAsync assigns the new result. The owning filter is found with
            // FilterOptionComparer.
            var currentSearchFilters = SearchFilters.Clone();
            var filter = currentSearchFilters?.FirstOrDefault(f=> f.Options?.Contains(filterOption, new FilterOptionComparer()) ?? false);
            // Sale event searches take a separate path that builds the URL from the applied pair
            // set rather than from Selected flags.
            if (_searchViewModel.SearchType.IsSaleEvent())
            {
                return BuildSaleEventSearchUrl(filter, filterOption);
            }
            if (currentSearchFilters != null)
            {
                // The option is looked up again by case-insensitive filter name and option name
                // within the clone, so the flag that gets changed belongs to the cloned object.
                FilterOption optionToSelect = currentSearchFilters
                    ?.Where(x => x.Name.Equals(filter?.Name, StringComparison.OrdinalIgnoreCase))
                    .SelectMany(y => y.Options ?? new List<FilterOption>())
                    .FirstOrDefault(fo => fo.Name.Equals(filterOption.Name, StringComparison.OrdinalIgnoreCase));

                // When no matching option is found in the clone, nothing is toggled and the
                // current URL is returned.
                if (optionToSelect != null)
                {
                    // Sort acts as a single choice: every sort option is cleared and the chosen
                    // one is set, so choosing the active sort keeps it selected rather than
                    // turning it off.
                    if ((filter?.Name.Equals("isort", StringComparison.OrdinalIgnoreCase) ?? false) &&
                        filter.Options != null)
                    {
                        foreach (FilterOption option in filter.Options)
                        {
                            option.Selected = false;
                        }

                        _searchViewModel.SortIsUserSelected = true;
                        optionToSelect.Selected = true;
                    }
                    else
                    {
                        // Every other filter option flips between selected and unselected on each
                        // call.
                        optionToSelect.Selected = !optionToSelect.Selected;
                    }
                }
                else
                {
                    return CriteriaUrl ?? string.Empty;
                }

                // The search view model rebuilds the URL from the current URL and the toggled
                // clone.
                return _searchViewModel.UpdateCriteriaUrl(CriteriaUrl, currentSearchFilters) ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Initializes and manipulates sale event filters so that the correct values are presenter to the next sale event search query.
        /// </summary>
        private string BuildSaleEventSearchUrl(Filter? searchFilter, FilterOption? filterOption)
        {
            // The filter name may be null when no owning filter was found, and the pair then
            // becomes (null, value).
            var filterTuple = (Name: searchFilter?.Name, Value: filterOption?.Value);

            // A missing option name or value clears every applied pair. A pair already present is
            // removed, and a new pair is added. Example: choosing value "x" in filter "Brand" adds
            // ("Brand", "x"), and choosing it again removes it.
            if (filterOption?.Name == null || filterOption?.Value == null)
            {
                this._appliedSaleEventFilters.Clear();
            }
            else if (_appliedSaleEventFilters.Contains(filterTuple))
            {
                _appliedSaleEventFilters.Remove(filterTuple);
            }
            else
            {
                _appliedSaleEventFilters.Add(filterTuple);
            }

            // The query is rebuilt from the initial API URL and the whole set on each call, with
            // the current SortOption and a final argument of 0. The base URL comes from the app
            // config, with a fixed fallback when none is set.
            var search = SearchQuery.CreateFromFilterCollection(_searchViewModel.InitialApiUrl, _appliedSaleEventFilters.AsEnumerable(), SortOption, 0);
            return search.CreateUrl(this._clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.shop.example/");
        }

        public void ApplySelection()
        {
            // Uses the current CriteriaUrl as it is and passes false for the flag.
            GetResults(CriteriaUrl, false);
        }

        public void UpdateFilteredBrands(string searchTerm, bool isAndroid = false)
        {
            // Depends on SortedFilterOptions from GetSortedFilterOptions. Matching is a
            // lower-cased substring test, so a null or empty term keeps every option.
            FilteredBrandOptions = SortedFilterOptions.SelectMany(i => i).ToList();

            FilteredBrandOptions = FilteredBrandOptions.FindAll(option => option.Name.ToLower().Contains(searchTerm?.ToLower() ?? string.Empty));


            if (isAndroid)
            {
                // On Android a "SearchBar" pseudo option holding the term leads the list whenever
                // there are matches or the term is non-empty.
                if (FilteredBrandOptions.Count > 0 || !string.IsNullOrEmpty(searchTerm))
                {
                    FilteredBrandOptions.Insert(0, new FilterOption
                    {
                        Name = "SearchBar",
                        Value = searchTerm,
                    });
                }

                // A count of one means only the SearchBar entry is present, i.e. a non-empty term
                // with no matches. Example: term "zz" with no matches gives [SearchBar, "No
                // results found..."] and triggers the no-brands analytics call.
                if (FilteredBrandOptions.Count == 1)
                {
                    FilteredBrandOptions.Add(new FilterOption
                    {
                        Name = $"{_translationProvider.Translate("No results found")}..."
                    });
                    NoBrandsForKeywordAnalyticsEvent(searchTerm);
                }
            }
        }

        public void GetSortedFilterOptions(string filterName)
        {
            // filterName is compared with the lower-cased filter name, so callers pass it in lower
            // case. An unknown name leaves SortedFilterOptions empty.
            List<FilterOption> options =
                SearchFilters?.FirstOrDefault(a => a.Name?.ToLower() == filterName)?.Options ?? new List<FilterOption>();

            SortedFilterOptions = new List<List<FilterOption>>();


            if (options.Count > 0)
            {
                // Options are ranked by Count, highest first, as converted by Convert.ToInt32.
                List<FilterOption> mostPopular = options.OrderByDescending(option => Convert.ToInt32(option.Count)).ToList();
                // The options are the same objects held in SearchFilters, so their names are
                // title-cased there as well.
                mostPopular.ForEach(option => { option.Name = option.Name.ToTitleCase(); });
                List<FilterOption> popularBrandsList = new List<FilterOption>();

                List<FilterOption> final = mostPopular;

                // Only with six or more options do the top five form a popularity section, and the
                // rest go to the alphabetical sections. With five or fewer, every option goes
                // alphabetical and there is no popular section. Example: eight options give a
                // section of five, and the remaining three are split by first letter.
                if (mostPopular.Count >= 6)
                {
                    popularBrandsList = mostPopular?.Take(5).ToList() ?? new List<FilterOption>();
                    final = mostPopular?.Skip(5).ToList();
                }

                if (!final.IsNullOrEmpty())
                {
                    IOrderedEnumerable<FilterOption> orderedEnumerable =
                        final?.ToList()?.OrderBy(Option => Option.Name);

                    if (orderedEnumerable != null)
                    {
                        // Groups the remaining options by the upper-cased first character of their
                        // name, after sorting them by name.
                        List<IGrouping<char, FilterOption>> grouped = orderedEnumerable
                            .GroupBy(x => x.Name.ToUpper()[0]).ToList();

                        List<string> numberValues = new List<string>
                        {
                            "0", "1", "2", "3", "4", "5", "6", "7", "8", "9"
                        };

                        List<string> alphabets = new List<string>
                        {
                            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O",
                            "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
                        };

                        if (!popularBrandsList.IsNullOrEmpty())
                        {
                            SortedFilterOptions.Add(popularBrandsList);
                        }

                        if (grouped != null)
                        {
                            // List to contain the number headers
                            List<FilterOption> numbers = grouped
                                .Where(a => numberValues.Contains(a.Key.ToString().ToUpper()))
                                .SelectMany(group => group).ToList();
                            if (numbers.Count > 0)
                            {
                                SortedFilterOptions.Add(numbers);
                            }

                            // Add the alphabetical sections
                            foreach (string item in alphabets)
                            {
                                IEnumerable<IGrouping<char, FilterOption>> subOptions =
                                    grouped.Where(a => a.Key.ToString().ToUpper() == item);
                                if (subOptions.Any())
                                {
                                    SortedFilterOptions.Add(subOptions.SelectMany(group => group).ToList());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the string to be sent to Analytics representing the selected filters
        /// </summary>
        /// <returns>The analytics string</returns>
        private string BuildFiltersAnalyticsString()
        {
            // Only groups with at least one selected option are numbered, and the isort filter is
            // included. Example: "1_Colour: Red Blue|2_Size: M|".
            string analyticsString = "";
            int groupCount = 1;
            foreach (Filter grpFilter in SelectedFilters)
            {
                List<FilterOption> selectedFilters = grpFilter.Options?.Where(a => a.Selected).ToList();
                if (selectedFilters?.Count > 0)
                {
                    analyticsString += groupCount + "_" + (grpFilter.DisplayName ?? "No Name") + ":";
                    foreach (FilterOption filter in selectedFilters)
                    {
                        analyticsString += " " + (filter.Name ?? "No Name");
                    }

                    analyticsString += "|";
                    groupCount++;
                }
            }

            return analyticsString;
        }

        /// <summary>
        /// Builds the string to be sent to Firebase representing the selected filters
        /// </summary>
        /// <returns>The analytics string</returns>
        private string BuildFiltersFirebaseAnalyticsString()
        {
            // The isort filter is left out. Each group with selections contributes "DisplayName:
            // A, B, ". A non-empty result gets the result count appended, and an empty one becomes
            // "No Filters".
            string analyticsString = string.Empty;
            string trimRemoval = ", "; //<----string to trim at end of string
            string noValue = "No Name";
            if (SelectedFilters != null)
                foreach (Filter fb in SelectedFilters)
                {
                    if (!string.Equals(fb.Name, "isort", StringComparison.OrdinalIgnoreCase))
                    {
                        List<FilterOption> selectedfilters = fb.Options?.Where(a => a.Selected).ToList();
                        if (selectedfilters?.Count > 0)
                        {
                            analyticsString += (fb.DisplayName ?? noValue) + ": ";
                            foreach (FilterOption filter in selectedfilters)
                                analyticsString += (filter.Name ?? noValue) + trimRemoval;
                            // Drops the separator after the group's last option and then appends
                            // one that divides it from the next group.
                            analyticsString = analyticsString.Remove(analyticsString.Length - trimRemoval.Length, trimRemoval.Length);  //<--- Removed string at end of annalytics string
                            analyticsString += trimRemoval;
                        }
                    }
                }
            if (!string.IsNullOrEmpty(analyticsString)) analyticsString = $"{analyticsString}, Results: {TotalResults}";
            else analyticsString = "No Filters";
            return analyticsString;
        }

        /// <summary>
        /// Returns facet name at the position specified
        /// </summary>
        /// <param name="position">Position of facet</param>
        /// <returns>Name of facet</returns>
        public string GetFilterName(int position) => SearchFilters?.ElementAtOrDefault(position)?.Name?.ToLower() ?? string.Empty;

        public static bool IsStockFilter(Filter filter)
        {
            // True/false filters count as stock filters. This decides their position in
            // GetFiltersAsync and which list they appear in for StockSearchFilters and
            // NonStockSearchFilters.
            return filter.Type == FilterType.TrueFalse;
        }

        /// <summary>
        /// Selects the <see cref="FilterOption"/> corresponding to the supplied index and
        /// invokes the built search URI in order to update the baseline search
        /// </summary>
        /// <param name="fromValue">From value selected</param>
        /// <param name="toValue">To value selected</param>
        public async Task PriceRangeChange(int fromValue, int toValue)
        {
            // The analytics event is sent before the guard. Nothing changes when there is no
            // Integer-type filter or its Max is zero or less.
            _analyticsService.SendEventToFirebase("filter", "filter_option_select", $"{fromValue} - {toValue}");
            Filter priceFilter = SearchFilters.FirstOrDefault(f => f.Type == FilterType.Integer);
            if (priceFilter == null || priceFilter.Max <= 0)
            {
                return;
            }

            // Unlike option toggles, the range is written onto the live filter in SearchFilters,
            // not a clone.
            priceFilter.SelectedMin = fromValue;
            priceFilter.SelectedMax = toValue;

            string url = _searchViewModel.UpdateCriteriaUrl(CriteriaUrl, SearchFilters);
            // A search runs only when the rebuilt URL differs. Example: moving the slider back to
            // an already applied 10 to 50 range produces the same URL, so no request is made.
            if (url != CriteriaUrl)
            {
                CriteriaUrl = url;
                await FilterSelectedAsync(CriteriaUrl);
            }
        }

        public string RemovePriceFilterFromUrl(string url)
        {
            // Removes segments such as "minprice-10_maxprice-50" together with one trailing
            // underscore, if present. The match is case-sensitive and needs digit-only values.
            string pattern = @"(minprice-[0-9]+_maxprice-[0-9]+_?)";

            Regex regex = new Regex(pattern);
            return regex.Replace(url, "");
        }

        public static string RemoveQueryStringByKey(string url, string key)
        {
            if (url != null)
            {
                // A null URL gives an empty string, and a URL without '?' is returned unchanged.
                // Example: "a?x=1&y=2&x=3" with key "x" gives "a?y=2". When every parameter is
                // removed, the base is returned without '?'.
                var index = url.IndexOf("?");

                if (index == -1) return url;

                var baseUrl = url.Substring(0, index);
                var parameters = url.Substring(index + 1).Split('&');

                bool firstParamAdded = false;

                for (int i = 0; i < parameters.Length; i++)
                {
                    // Matches the exact key before '='. A parameter without '=' is compared as a
                    // whole.
                    if (parameters[i].Split('=')[0] == key) continue;

                    baseUrl += firstParamAdded ? "&" : "?";
                    firstParamAdded = true;
                    baseUrl += parameters[i];
                }

                return baseUrl;
            }

            return string.Empty;
        }


        public void TidyExpandedArrays()
        {
            // Walks backwards so that removals do not shift entries that are still to be checked.
            // Names are compared exactly with filter names. When SearchFilters is null, every name
            // is kept.
            for (int i = ExpandedPanels.Count - 1; i >= 0; i--)
            {
                var name = ExpandedPanels.ElementAtOrDefault(i);

                if (!string.IsNullOrEmpty(name))
                {
                    bool nameExists = SearchFilters?.Any(sf => sf.Name == name) ?? true;
                    if (nameExists is false)
                    {
                        ExpandedPanels.Remove(name);
                    }
                }
            }

            // Same pruning as for ExpandedPanels, applied to the expanded option names.
            for (int i = ExpandedOptions.Count - 1; i >= 0; i--)
            {
                var name = ExpandedOptions.ElementAtOrDefault(i);
                if (!string.IsNullOrEmpty(name))
                {
                    bool nameExists = SearchFilters?.Any(sf => sf.Name == name) ?? true;

                    if (nameExists is false)
                    {
                        ExpandedOptions.Remove(name);
                    }
                }
            }
        }


        public bool ShouldShowHorizontalFilter()
        {
            // Picks the first config that has any URL fragment contained in CriteriaUrl. On a
            // match it also sets PriceFilterPickerStepSize; on a miss the step size keeps its
            // previous value.
            var config = _valueProvider.EnrichedPlpFiltering?.SearchCategoryHorizontalFilterConfigs?.FirstOrDefault(
                config => config.SearchCategoryHorizontalFilterUrls?.Any(x => CriteriaUrl?.Contains(x) ?? false) ?? false);

            if (config != null)
            {
                PriceFilterPickerStepSize = config.PriceFilterPickerStepSize;
                return true;
            }

            return false;
        }

        public bool ShouldUseImageFilter(int selectedFilterIndex, bool useNonStockFilters)
        {
            EnrichedFiltersResponse? enrichedFilterResponse = _valueProvider.EnrichedPlpFiltering;

            // True when any thumbnail entry has a category URL fragment contained in CriteriaUrl.
            var shouldShowImageFilter =
                enrichedFilterResponse?.SearchCategoryThumbnails?.Any(thumbnail =>
                    thumbnail.SearchCategoryUrl.Any(url => CriteriaUrl.Contains(url))) ?? false;

            // The index points into NonStockSearchFilters or into the full SearchFilters,
            // depending on useNonStockFilters. SelectedFilter is updated on every call, whatever
            // the result.
            SelectedFilter = useNonStockFilters ?
                NonStockSearchFilters?.ElementAtOrDefault(selectedFilterIndex)?.Name?.ToLower() ?? string.Empty :
                    SearchFilters?.ElementAtOrDefault(selectedFilterIndex)?.Name?.ToLower() ?? string.Empty;

            // The first matching thumbnail entry must list a filter whose name equals the selected
            // filter name, ignoring case.
            var thumbnails = enrichedFilterResponse?.SearchCategoryThumbnails?.FirstOrDefault(
                thumbnail =>
                    thumbnail.SearchCategoryUrl.Any(url => CriteriaUrl.Contains(url)));
            var shouldUseImageFilter = thumbnails?.Filters.Any(filter => String.Equals(filter.FilterName, SelectedFilter, StringComparison.OrdinalIgnoreCase)) ?? false;

            if (shouldShowImageFilter && shouldUseImageFilter)

            {
                // SearchCategoryThumbnail is set only when the method returns true, and keeps its
                // old value otherwise.
                SearchCategoryThumbnail = thumbnails;

                return true;
            }

            return false;
        }

        public override async Task PrepareForRecycle()
        {
            // Seven values are cached under their property names, and PrepareForReUse reads them
            // back under the same keys. Sorting, the baseline snapshot, the sale event pairs and
            // the search view model are not among them.
            await CacheValue(SearchFilters, nameof(SearchFilters));
            await CacheValue(TotalResults, nameof(TotalResults));
            await CacheValue(CriteriaUrl, nameof(CriteriaUrl));
            await CacheValue(IsModal, nameof(IsModal));
            await CacheValue(SearchType, nameof(SearchType));
            await CacheValue(ExpandedPanels, nameof(ExpandedPanels));
            await CacheValue(ExpandedOptions, nameof(ExpandedOptions));
        }

        public override async Task PrepareForReUse()
        {
            // SearchFilters is restored through its setter, so the restored list raises a change
            // notification.
            SearchFilters = await GetFromCache<List<Filter>>(nameof(SearchFilters));
            TotalResults = await GetFromCache<int>(nameof(TotalResults));
            CriteriaUrl = await GetFromCache<string>(nameof(CriteriaUrl));
            IsModal = await GetFromCache<bool>(nameof(IsModal));
            SearchType = await GetFromCache<SearchType>(nameof(SearchType));
            ExpandedPanels = await GetFromCache<List<string>>(nameof(ExpandedPanels));
            ExpandedOptions = await GetFromCache<List<string>>(nameof(ExpandedOptions));
        }

        private string AddExcludedDataElementsToUrl(string url, string[] dataElements)
        {
            // Keyword-type searches (any SearchType whose name contains "Keyword"), Visual and
            // SaleEvent join with "&", and the rest start a query with "?". Example: elements
            // ["a", "b"] on a category URL "u" give "u?ExcludeDataElements=a-b".
            string prefix = (SearchType.ToString().Contains("Keyword") ||
                             SearchType == SearchType.Visual || SearchType == SearchType.SaleEvent)
                        ? "&"
                        : "?";

            url = url + prefix + "ExcludeDataElements=" + string.Join("-", dataElements);

            return url;
        }

        private static string CleanApiUrl(string apiUrl)
        {
            // A trailing empty "&Filters=" is cut off, then trailing underscores are trimmed.
            // Example: "x&Filters=" gives "x", and "x&Filters=a_" gives "x&Filters=a".
            if (apiUrl.EndsWith("&Filters="))
            {
                apiUrl = apiUrl.Remove(apiUrl.LastIndexOf("&Filters="));
            }

            return apiUrl.TrimEnd('_');
        }

        /// <summary>
        /// Used by Union in GetFiltersAsync. Filters are treated as one only when their Name hash
        /// codes match and their DisplayNames are equal ignoring case.
        /// </summary>
        public class SearchFilterCompare : IEqualityComparer<Filter>
        {
            public bool Equals(Filter x, Filter y)
            {
                if (string.Equals(x.DisplayName, y.DisplayName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                return false;
            }

            public int GetHashCode(Filter obj)
            {
                // A null Name hashes to 0.
                return obj.Name?.GetHashCode() ?? 0;
            }
        }


        /// <summary>
        /// Returns the selected-value text and the count of selected options. The result is null
        /// for a null filter, or for a non-Integer filter with no options. Example: selected "Red"
        /// and "Blue" give ("Red, Blue", 2). The separator becomes " ," for right-to-left
        /// languages.
        /// </summary>
        public static Tuple<string, int> SelectedFiltersList(Filter filter)
        {
            if (filter == null || (filter.Type != FilterType.Integer && filter.Options == null))
            {
                return null;
            }
            string selectedvalue = "";
            int count = 0;
            if (filter?.Options != null && filter.Options.Count > 0)
            {
                foreach (FilterOption option in filter.Options)
                {
                    if (option.Selected)
                    {
                        string kk = option.Name + (Ioc.Default.GetRequiredService<IClientSession>().Country?.SelectedLanguage?.IsRightToLeft == true ?  " ," : ", ");
                        selectedvalue += kk;
                        count++;
                    }
                }
            }

            // For an Integer filter whose selected bound differs from its Min or Max, the text
            // becomes a formatted currency range and replaces any option text. The count is
            // unchanged.
            if ((filter.Type == FilterType.Integer && (
                (filter.SelectedMin != null && filter.SelectedMin != filter.Min)
                || (filter.SelectedMax != null && filter.SelectedMax != filter.Max))))
            {
                selectedvalue = TelmeZo.Models.ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(System.Convert.ToInt32(filter.SelectedMin)) + " - " + TelmeZo.Models.ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(System.Convert.ToInt32(filter.SelectedMax)); 
            }
            // Strips spaces and commas from both ends, removing the separator left after the last
            // name.
            selectedvalue = selectedvalue.Trim(new char[] { ' ', ',' });
            return new Tuple<string, int>(selectedvalue, count);
        }

        //analytics

        /// <summary>
        /// Analytics GA Tag for removing a filter value from PLP
        /// </summary>
        public string RemoveFilterGATag(string categoryName, int filterOption)
        {
            // Example: category "colour" and option 3 give
            // "filter-menu-3-removed-from-colour-filter-grouping". A null or empty category gives
            // an empty string.
            if (!categoryName.IsNullOrEmpty())
            {
                return $"filter-menu-{filterOption}-removed-from-{categoryName}-filter-grouping";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Analytics event for removing filter value from PLP
        /// </summary>
        public void RemoveFilterAnalyticsEvent(string categoryName, int filterOption)
        {
            RemoveFilterGATag(categoryName, filterOption);
        }

        /// <summary>
        /// Analytics GA Tag for adding a filter value to PLP
        /// </summary>
        public string AddFilterGATag(string categoryName, int filterOption)
        {
            // Example: category "colour" and option 3 give
            // "filter-menu-3-selected-from-colour-filter-grouping". A null or empty category gives
            // an empty string.
            if (!categoryName.IsNullOrEmpty())
            {
                return $"filter-menu-{filterOption}-selected-from-{categoryName}-filter-grouping";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Analytics event for adding filter value to PLP
        /// </summary>
        public void AddFilterAnalyticsEvent(string categoryName, int filterOption)
        {
            AddFilterGATag(categoryName, filterOption);
        }

        /// <summary>
        /// Analytics GA Tag for adjusting filter by price values
        /// </summary>
        public string PriceFilterAdjustedGATag(int lowband = 0, int highband = 0)
        {
            // Both bands must be non-zero. Example: (10, 50) gives
            // "filter-menu-price-range-10-50", and a zero in either band gives an empty string.
            if (lowband != 0 && highband != 0)
            {
                return $"filter-menu-price-range-{lowband}-{highband}";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Analytics event for adjusting filter by price values
        /// </summary>
        public void PriceFilterAdjustedAnalyticsEvent(int lowband = 0, int highband = 0)
        {
            PriceFilterAdjustedGATag(lowband, highband);
        }

        /// <summary>
        /// Analytics GA Tag for selecting value in keyword filter search
        /// </summary>
        public string KeywordSearchFilterSelectedGATag(string searchKeyword, string selectedBrandName)
        {
            // Both the keyword and the brand name must be non-empty, otherwise an empty string is
            // returned.
            if (!searchKeyword.IsNullOrEmpty() && !selectedBrandName.IsNullOrEmpty())
            {
                return $"filter-menu-brand-filter-search-{searchKeyword}-{selectedBrandName}";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Analytics event for selecting value in keyword filter search
        /// </summary>
        public void KeywordSearchFilterSelectedAnalyticsEvent(string searchKeyword, string selectedBrandName)
        {
            KeywordSearchFilterSelectedGATag(searchKeyword, selectedBrandName);
        }

        /// <summary>
        /// Analytics GA Tag for user performing search with no results using keword filter
        /// </summary>
        public string NoBrandsForKeywordsGATag(string searchKeyword)
        {
            // Example: "zz" gives "filter-menu-brand-filter-search-zz-noresultsfound". An empty
            // keyword gives an empty string.
            if (!searchKeyword.IsNullOrEmpty())
            {
                return $"filter-menu-brand-filter-search-{searchKeyword}-noresultsfound";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Analytics event for user performing search with no results using keword filter
        /// </summary>
        public void NoBrandsForKeywordAnalyticsEvent(string searchKeyword)
        {
            NoBrandsForKeywordsGATag(searchKeyword);
        }

        /// <summary>
        /// Analytics GA Tag for applying filters
        /// </summary>
        public string ApplyFiltersGATag()
        {
            // Empty when no group in SelectedFilters has a selection or when TotalResults is zero.
            string analyticsString = BuildFiltersAnalyticsString();
            if (analyticsString != "" && TotalResults != 0)
            {
                return $"filter-menu-brand-filter-search-{analyticsString}-resultscount:{TotalResults}";
            }
            else
            {
                return string.Empty;
            }
        }

      
        /// <summary>
        /// Analytics event for applying filters
        /// </summary>
        public void ApplyFiltersAnalyticsEvent()
        {
            ApplyFiltersGATag();
            // Sends the "filter_apply" event with the Firebase summary, which leaves out sort.
            // Sort is reported separately below.
            string selectedFiltersString = BuildFiltersFirebaseAnalyticsString();
           
            _analyticsService.SendEventToFirebase("filter", "filter_apply", selectedFiltersString);

            // A "sort_type" event is sent only when SelectedFilters holds an isort filter with a
            // selected option, and it carries that option's name.
            var sortFilter = SelectedFilters?.FirstOrDefault(filter => string.Equals(filter.Name, "isort", StringComparison.OrdinalIgnoreCase));

            if (sortFilter != null)
            {
                FilterOption? selectedFilterOption = sortFilter.Options?.FirstOrDefault(option => option.Selected);

                if (selectedFilterOption != null)
                {
                    _analyticsService.SendEventToFirebase("PLP", "sort_type", selectedFilterOption.Name);
                }
            }
           
        }

        /// <summary>
        /// Analytics event for clearing all filters
        /// </summary>
        public void ClearAllFiltersAnalyticsEvent()
        {
            // Emptying SelectedFilters makes the later summaries report nothing, so the Firebase
            // string becomes "No Filters".
            SelectedFilters.Clear();
            _analyticsService.SendEventToFirebase("filter", "filter_clear", "All");
        }

        /// <summary>
        /// Analytics GA Tag for filter tray being expanded
        /// </summary>
        public string FilterTrayExpandedGATag(string categoryName)
        {
            if (!categoryName.IsNullOrEmpty())
            {
                return $"filter-menu-{categoryName}-expanded";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Analytics event for filter tray being expaned for first time on some page
        /// </summary>
        public void FilterTrayExpandedEvent(string categoryName)
        {
            if (!categoryName.IsNullOrEmpty())
            {
                FilterTrayExpandedGATag(categoryName);
            }
        }

        public void FiltersOpenedEvent(string selectedFilter)
        {
            // An empty or null selection is reported as "Open".
            _analyticsService.SendEventToFirebase("filter", "filter_box", string.IsNullOrEmpty(selectedFilter) ? "Open" : selectedFilter);
        }

        public void FiltersCancelledEvent()
        {
            _analyticsService.SendEventToFirebase("filter", "filter_box", "Close");
        }

        /// <summary>
        /// A new list is built on every read. It is empty when SearchFilters is null.
        /// </summary>
        public IList<Filter> StockSearchFilters => FilterSearchFilters(true);

        /// <summary>
        /// Also built fresh on each read. Indices passed to ShouldUseImageFilter refer to this list
        /// when useNonStockFilters is true.
        /// </summary>
        public IList<Filter> NonStockSearchFilters => FilterSearchFilters(false);

        private IList<Filter> FilterSearchFilters(bool isStockFilter)
        {
            var filteredFilters = SearchFilters?
                .Where(filter => IsStockFilter(filter) == isStockFilter)
                .ToList();

            return filteredFilters ?? new List<Filter>();
        }

        /// <summary>
        /// Clears all filters
        /// </summary>
        public async Task ClearFiltersAsync()
        {
            // Sale events rebuild the URL from an empty pair set and run it through
            // FilterSelectedAsync(null, null), which logs a deselect event and reuses the
            // CriteriaUrl just set.
            if (_searchViewModel?.SearchType.IsSaleEvent() == true)
            {
                // The sale event set is cleared and the URL rebuilt here, because a null option makes
                // GetCriteriaUrlForFilterOption return the current URL without rebuilding it.
                _appliedSaleEventFilters.Clear();
                CriteriaUrl = BuildSaleEventSearchUrl(null, null);
                await FilterSelectedAsync(null, null);
            }
            else
            {
                // For other searches, every selected option is cleared in place on the live
                // SearchFilters, not on a clone.
                List<FilterOption> selectedOptions =
                    SearchFilters?.SelectMany(f => f.Options ?? new List<FilterOption>()).Where(fo => fo.Selected).ToList() ??
                    new List<FilterOption>();

                foreach (FilterOption filterOption in selectedOptions)
                {
                    // This lookup uses default equality, unlike the FilterOptionComparer used in
                    // GetCriteriaUrlForFilterOption. Clearing a sort option also resets
                    // SortIsUserSelected.
                    Filter filter = SearchFilters?.FirstOrDefault(f => f.Options?.Contains(filterOption) is true);
                    filterOption.Selected = false;
                    if (filter?.Name.Equals("isort", StringComparison.OrdinalIgnoreCase) is true &&
                        filter.Options != null)
                    {
                        _searchViewModel.SortIsUserSelected = false;
                    }
                }

                // The URL is rebuilt from a clone of the cleared filters. Without a search view
                // model, the current URL (or an empty string) is used. CriteriaUrl itself is not
                // reassigned in this branch.
                string url = _searchViewModel?.UpdateCriteriaUrl(this.CriteriaUrl, SearchFilters.Clone()) ??
                             this.CriteriaUrl ?? string.Empty;
                await FilterSelectedAsync(url);
            }
        }
    }
}
