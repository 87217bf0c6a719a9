/*
 * Runs a search filter panel. LoadData copies the filters, sort options, result count and current
 * query URL from a linked SearchViewModel. The user can then toggle options, pick a price range or
 * clear everything, and each change becomes a new query URL. In modal use that URL is fetched here
 * through the catalogue service, and the response's filter groups are merged into the current
 * ones; otherwise the URL goes to the GetResults callback. Groups with selections are recorded in
 * static lists on SearchResultViewModel, analytics events go out for opening, selecting, applying
 * and clearing, and PrepareForRecycle and PrepareForReUse save and restore the panel state through
 * the view-model cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent.Search;
using SearchResponse = AlmeTix.Shared.Models.SearchResponse;
using AlmeTix.Shared.ViewModels;

namespace TelmeZo.ViewModels
{
    public class SearchFilterViewModel : BaseViewModel
    {
        private readonly IClientSession _clientSession;
        private readonly IAnalyticsService _analyticsService;
        private readonly ILoggingProvider _loggingProvider;
        private readonly ICatalogueService _catalogueService;
        private readonly IAppValueProvider _valueProvider;
        private readonly IStringProvider _stringProvider;
        /// <summary>
        /// Filter list taken from the linked view model in LoadData. IsApplyFilterEnabled compares
        /// the panel's current selections against it.
        /// </summary>
        private List<SearchFilter> _previousSearchFilters;
        /// <summary>
        /// Set in LoadData. It supplies the current sort index, the initial URL for sale-event
        /// queries and the sale-event check, and it receives responses when
        /// LinkFilterResponsesDirectToSearchResults is set.
        /// </summary>
        private SearchViewModel _linkedSearchResultsViewModel;
        /// <summary>
        /// Starts at 1. ShouldShowHorizontalFilter overwrites it whenever a matching
        /// horizontal-filter config is found, and it keeps its last value otherwise.
        /// </summary>
        public int PriceFilterPickerStepSize { get; private set; } = 1;
        /// <summary>
        /// Resolved from the container when the instance is built, because field initializers run
        /// before the constructor. GetRequiredService throws if no ITranslationProvider is
        /// registered at that point.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private SearchSearchConfiguration searchConfig;
        private List<SearchFilter> searchFilters;

        /// <summary>
        /// Pairs of (filter group Name, option Value) applied in a sale-event search. LoadData
        /// creates it only when SearchType is a sale-event type, and BuildSaleEventSearchUrl
        /// toggles entries in and out of it.
        /// </summary>
        private HashSet<(string, string)> _appliedSaleEventFilters;

        public SearchFilterViewModel(IClientSession clientSession, IAnalyticsService analyticsService, ILoggingProvider loggingProvider, ICatalogueService catalogueService, IAppValueProvider valueProvider, IStringProvider stringProvider)
        {
            _analyticsService = analyticsService;
            _clientSession = clientSession;
            _loggingProvider = loggingProvider;
            _catalogueService = catalogueService;
            _valueProvider = valueProvider;
            _stringProvider = stringProvider;
        }
        /// <summary>
        /// When true, each successful response in GetFiltersAsync is also written into the linked
        /// results view model, so its results refresh without a separate request.
        /// </summary>
        public bool LinkFilterResponsesDirectToSearchResults { get; set; }
        /// <summary>
        /// Receives the cleaned URL from FilterSelected when the panel is not modal, and from
        /// ApplySelection with false as the second argument.
        /// </summary>
        public Action<string, bool> GetResults { get; set; }
        /// <summary>
        /// Invoked when a filter request completes but its response carries no Search payload.
        /// </summary>
        public Action NoResults { get; set; }
        public SearchType SearchType { get; set; }
        public SearchSearchConfiguration SearchConfig
        {
            get => searchConfig; set
            {
                this.RaiseAndUpdate(ref searchConfig, value);
            }
        }
        /// <summary>
        /// Every read replaces each group's option list with a copy sorted by Name, except the
        /// size, isort and leadtime groups, which keep their order. A null backing list is replaced
        /// with a new empty one, so this getter never returns null, and a group whose options are
        /// null keeps them null.
        /// </summary>
        public List<SearchFilter> SearchFilters
        {
            get
            {
                if (searchFilters != null)
                {
                    foreach (var filter in searchFilters)
                    {
                        if (!string.Equals(filter.Name, "size", StringComparison.OrdinalIgnoreCase) &&
                            !string.Equals(filter.Name, "isort", StringComparison.OrdinalIgnoreCase) &&
                            !string.Equals(filter.Name, "leadtime", StringComparison.OrdinalIgnoreCase))
                        {
                            filter.FilterOptions = filter?.FilterOptions?.OrderBy(opt => opt?.Name)?.ToList();
                        }
                        
                    }
                }
                else
                {
                    searchFilters = new List<SearchFilter>();
                }

                return searchFilters;
            }
            set
            {
                this.RaiseAndUpdate(ref searchFilters, value);
            }
        }

        /// <summary>
        /// Builds the options that carry any non-null Selected value, sorted by Name, from both the
        /// current and the previous filters and compares the two sequences. The price group's min,
        /// max, from and to entries are looked up by their Value keys and compared by Name.
        /// </summary>
        public bool IsApplyFilterEnabled
        {
            get
            {
                var priceFilter = SearchFilters?.FirstOrDefault(obj => string.Equals(obj.Name, "price", StringComparison.OrdinalIgnoreCase));
                var previousPriceFilter = _previousSearchFilters?.FirstOrDefault(obj => string.Equals(obj.Name, "price", StringComparison.OrdinalIgnoreCase));
                var isPriceSelected = priceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "min")?.Name == previousPriceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "min")?.Name ||
                                 priceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "max")?.Name == previousPriceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "max")?.Name ||
                                 priceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "from")?.Name == previousPriceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "from")?.Name ||
                                 priceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "to")?.Name == previousPriceFilter?.FilterOptions.FirstOrDefault(f => f.Value == "to")?.Name;

                var currentFilters = SearchFilters?.SelectMany(x => x.FilterOptions?.Where(y => y?.Selected != null)).OrderBy(f => f.Name).ToList();
                var previousFilters = _previousSearchFilters?.SelectMany(x => x.FilterOptions?.Where(y => y?.Selected != null)).OrderBy(f => f.Name).ToList();
                return (!currentFilters.SequenceEqual(previousFilters)) || isPriceSelected ;
            }
        }
        /// <summary>
        /// Groups that have at least one selected option and were not preselected when the panel
        /// opened, one entry per DisplayName. PrepareSelectedFilters fills it, and the two
        /// analytics string builders read it.
        /// </summary>
        public List<SearchFilter> SelectedFilters = new List<SearchFilter>();

        /// <summary>
        /// Built by GetSortedFilterOptions as a list of option groups: an optional group of the
        /// five highest-count options, then one group for names starting with a digit, then one
        /// group per letter from A to Z.
        /// </summary>
        public List<List<FilterOption>> SortedFilterOptions { get; set; }
        /// <summary>
        /// Flattened copy of SortedFilterOptions, narrowed by UpdateFilteredBrands to names
        /// containing the search term.
        /// </summary>
        public List<FilterOption> FilteredBrandOptions { get; set; }
        public string SortOption { get; set; }
        public string SelectedFilter { get; set; }
        public SearchCategoryThumbnail SearchCategoryThumbnail { get; set; }
        public Search LastSaleSearchedResponse { get; set; }

        private string currentApiUrl;

        /// <summary>
        /// The setter cuts off any sort and paging tail through CleanFiltersPagingApiUrl, so a null
        /// value is stored as an empty string. GetFiltersAsync writes the backing field directly,
        /// with the same cleaning.
        /// </summary>
        public string CurrentApiUrl
        {
            get => currentApiUrl;
            set => currentApiUrl = CleanFiltersPagingApiUrl(value);
        }

        /// <summary>
        /// Names of expanded panels. TidyExpandedArrays removes any entry that no longer matches a
        /// filter group Name.
        /// </summary>
        public List<string> ExpandedPanels { get; set; } = new List<string>();

        /// <summary>
        /// Names of expanded option lists, tidied the same way as ExpandedPanels.
        /// </summary>
        public List<string> ExpandedOptions { get; set; } = new List<string>();

        /// <summary>
        /// Counts options whose Selected value is "true" in any letter case, across all groups. A
        /// price group with more than two options adds one, e.g. a price group holding min, max,
        /// from and to plus two selected colour options gives 2 + 1 = 3.
        /// </summary>
        public int SelectedFilterCount
        {
            get
            {
                var priceRanges = SearchFilters?.FirstOrDefault(obj => obj.Name.ToLower() == "price")?.FilterOptions?.Count > 2;

                var count = (SearchFilters?.SelectMany(obj => obj.FilterOptions).Count(a => a?.Selected?.ToLower() == "true") ?? 0);

                return priceRanges ? count + 1 : count;
            }
        }

        /// <summary>
        /// True from ten selected options upward, and the extra count for a price group with more
        /// than two options is included.
        /// </summary>
        public bool ShouldShowMaxNotification
        {
            get => SelectedFilterCount >= 10;
        }

        /// <summary>
        /// With no selections both branches show only the ViewResults label. For the en-gb language
        /// the count goes through the ViewTotalResults format string; for any other language it is
        /// appended after the label, so TotalResults 42 gives the label followed by " 42".
        /// </summary>
        public string ViewResultsTitle
        {
            get
            {
                if (_clientSession.Country?.SelectedLanguage?.LanguageCode.Equals("en-gb", StringComparison.OrdinalIgnoreCase) == true)
                {
                    return SelectedFilterCount <= 0 ? _stringProvider.ViewResults : string.Format(_stringProvider.ViewTotalResults, TotalResults);
                }
                else
                {
                    return SelectedFilterCount <= 0 ? _stringProvider.ViewResults : $"{_stringProvider.ViewResults} {TotalResults}";
                }
            }
        }

        /// <summary>
        /// Price bounds, filled by ExtractPriceFilterOptions from the price group's option names.
        /// They use the scale found in URLs, which is whole units times 100 (see
        /// PriceFilterAddPence), and PriceRangeChange clamps a requested range to them.
        /// </summary>
        public int PriceFilterMinValue;
        public int PriceFilterMaxValue;

        /// <summary>
        /// Start of the chosen price range, never below PriceFilterMinValue after extraction.
        /// </summary>
        public int PriceFilterFromValue;

        /// <summary>
        /// End of the chosen price range, never above PriceFilterMaxValue after extraction.
        /// </summary>
        public int PriceFilterToValue;

        /// <summary>
        /// Parsed from SearchConfig.TotalResults in LoadData and GetFiltersAsync. A missing or
        /// unparseable value becomes 0.
        /// </summary>
        public int TotalResults;

        /// <summary>
        /// When true, filter changes are fetched here by GetFiltersAsync; when false they are
        /// passed to GetResults.
        /// </summary>
        public bool IsModal;

        /// <summary>
        /// Taken from the first catalogue response in GetFiltersAsync, even when a sort-specific
        /// second request replaces the search payload.
        /// </summary>
        public Currency Currency { get; set; }

        /// <summary>
        /// Cuts the URL at the first "_srt-" if present, otherwise at the first "/srt-", dropping
        /// the sort and paging tail after it. For example "cat/shoes_srt-2" becomes "cat/shoes", a
        /// URL without either marker is returned unchanged, and null gives an empty string.
        /// </summary>
        public string CleanFiltersPagingApiUrl(string apiUrl)
        {
            var returnString = string.Empty;
            if (apiUrl != null)
            {
                if (apiUrl.Contains("_srt-"))
                {
                    var srtIndex = apiUrl.IndexOf("_srt-");
                    returnString = apiUrl.Substring(0, srtIndex);
                }
                else if (apiUrl.Contains("/srt-"))
                {
                    var srtIndex = apiUrl.IndexOf("/srt-");
                    returnString = apiUrl.Substring(0, srtIndex);
                }
                else
                {
                    returnString = apiUrl;
                }
            }

            return returnString;
        }

        /// <summary>
        /// Reads the backing field directly, so the getter's re-sorting does not happen. Only the
        /// first option of the named group is checked, and its Selected value must equal "true"
        /// ignoring case; a missing group or option gives false.
        /// </summary>
        public bool IsFilterSelected(string filterName)
        {
            var selectedApiUrlOption = searchFilters
                .FirstOrDefault(x => filterName.Equals(x.Name, StringComparison.OrdinalIgnoreCase))?
                .FilterOptions?.ElementAtOrDefault(0)?.Selected?.Equals("true", StringComparison.OrdinalIgnoreCase);

            return selectedApiUrlOption.GetValueOrDefault();
        }

        /// <summary>
        /// Null groups, groups without options and groups with an empty name are hidden. "new in"
        /// hides while "back in stock" or "sale" is selected, and those two hide while "new in" is
        /// selected, so the panel never offers both sides of that pair at once. Every other name is
        /// shown.
        /// </summary>
        public bool ShouldShowFilter(SearchFilter stockOption)
        {
            if(stockOption != null)
            {
                if (stockOption.FilterOptions.IsNullOrEmpty())
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(stockOption.Name))
                {
                    switch (stockOption.Name.ToLower())
                    {
                        case "new in":
                            return !IsFilterSelected("back in stock") && !IsFilterSelected("sale");
                        case "back in stock":
                            return !IsFilterSelected("new in");
                        case "sale":
                            return !IsFilterSelected("new in");
                        default:
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Must run before any other call that uses the linked view model. CurrentApiUrl is set
        /// before ShouldShowHorizontalFilter runs, because that check matches config URLs against
        /// it.
        /// </summary>
        public void LoadData(SearchViewModel searchViewModel)
        {
            _linkedSearchResultsViewModel = searchViewModel;
            SearchConfig = searchViewModel.SearchConfig;
            SearchType = searchViewModel.SearchType;
            searchFilters = searchViewModel.SearchFilters;
            _previousSearchFilters = searchViewModel.SearchFilters;
            SortOption = searchViewModel.SortValue;
            CurrentApiUrl = CleanFiltersPagingApiUrl(searchViewModel.CurrentApiUrl);
            // TryParse leaves results at 0 when SearchConfig or its TotalResults is null or not a
            // number.
            int.TryParse(searchConfig?.TotalResults, out var results);
            TotalResults = results;

            // Records preselected group names before any user change, so PrepareSelectedFilters
            // can later ignore them.
            PreparePreselectedFilters();

            // Price bounds are read before RemovePriceSliderOption below, so a sale-clearance
            // search still has its min and max values after the price group is removed.
            ExtractPriceFilterOptions();

            TidyExpandedArrays();

            if (SearchType.IsSaleClearance())
            {
               RemovePriceSliderOption();
            }

            if (SearchType.IsSaleEvent())
            {
                // Seeds the applied-pair set from the options already active, so the first toggle
                // in BuildSaleEventSearchUrl adds to or removes from the real current state.
                _appliedSaleEventFilters = SearchFilterHelper.GetActiveSaleEventFiltersAndOptions(SearchFilters);
            }

            // Inserts a synthetic "isort" group built from the sort options when the current URL
            // matches a horizontal-filter config. It also removes the selected sort from the
            // cleared-filters page URL.
            if (ShouldShowHorizontalFilter())
            {
                var searchResultsSortBy = SearchConfig?.SearchResultsSortBy;
                if (searchResultsSortBy != null) 
                {
                    AddSortByAsSearchFilter(searchFilters, searchResultsSortBy);
                    RemoveSortFromClearedFiltersPage(SearchConfig.ClearedFiltersPage, searchResultsSortBy);
                }
                    
            }

            // Logs content issues only; it does not change the filters.
            CheckDuplicateFilters();
        }

        /// <summary>
        /// Removes the last group whose name contains "price" in any case. When there is none,
        /// FindLast returns null and List.Remove(null) removes nothing.
        /// </summary>
        private void RemovePriceSliderOption()
        {
            if (searchFilters != null)
            {
                var filter = searchFilters.FindLast(y => y.Name.ToLower().Contains("price"));
                searchFilters.Remove(filter);
            }
        }

        /// <summary>
        /// Caps analytics labels at 90 characters, e.g. a 120-character label keeps its first 90.
        /// Null or empty input gives an empty string.
        /// </summary>
        private static string ReduceLongValueIfNeeded(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length > 90)
                    value = value.Substring(0, 90);

                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Fetches filters for a URL through the endpoint chosen by SearchType and merges the
        /// returned groups into SearchFilters. It then refreshes the sort group, price bounds and
        /// result count, and optionally the linked results view model. PrepareSelectedFilters runs
        /// at the end whether or not the request succeeded.
        /// </summary>
        public async Task GetFiltersAsync(string apiUrl, bool excludeResults = false)
        {
            // The unmodified URL is kept for the analytics label and for currentApiUrl, so the
            // ExcludeDataElements suffix added below never reaches them.
            var requestedApi = apiUrl;

            // The item-number endpoint never gets the exclusion suffix. For a Keyword search with
            // excludeResults set, "...?q=shoes" becomes
            // "...?q=shoes&ExcludeDataElements=results-suggestions".
            if (!apiUrl.ToLower().Contains("getsearchresultsforitemnumbers"))
            {
                apiUrl = excludeResults ? AddExcludedDataElementsToUrl(apiUrl, new[] { "results", "suggestions" }) : apiUrl;
            }

            // The Busy scope covers both requests and the merge, and ends before
            // PrepareSelectedFilters.
            using (new Busy(this))
            {
                int CheckIdx = 0;
                Task<SearchResponse> searchTask;
                switch (SearchType)
                {
                    case SearchType.Keyword:
                        searchTask = _catalogueService.GetSearchResultsByKeyword(apiUrl);
                        CheckIdx = 1;
                        break;
                    case SearchType.SaleKeyword:
                        searchTask = _catalogueService.GetSaleSearchResultsByKeyword(apiUrl);
                        break;
                    case SearchType.ClearanceKeyword:
                        searchTask = _catalogueService.GetClearanceSearchResultsByKeyword(apiUrl);
                        break;
                    case SearchType.SaleEventCategory:
                    case SearchType.SaleEventKeyword:
                        searchTask = _catalogueService.GetSaleEventSearchResultsAsync(apiUrl);
                        break;
                    default:
                        searchTask = _catalogueService.GetSearchResultsByCategory(apiUrl);
                        break;
                }
                // RunSafe is awaited, and the task is then checked for IsCompleted, IsFaulted and
                // IsCanceled, so a failed request falls through with no results instead of throwing
                // here. The analytics event below is sent whether or not the request succeeded.
                await TaskRunner.RunSafe(searchTask);
                // The label joins the last two path segments, with underscores turned into spaces
                // and hyphens into colons. For example ".../shoes/colour-red_size-8" gives "shoes
                // colour:red size:8", and a single-segment URL gives a leading space before its
                // only segment.
                var requestedAppName = requestedApi?.Split("/");
                var appendString = $"{requestedAppName?.ElementAtOrDefault(requestedAppName.Length - 2)} {requestedAppName?.LastOrDefault()}".Replace("_", " ").Replace("-", ":");
                _analyticsService.SendEventToFirebase("filter", "filter_used", ReduceLongValueIfNeeded(appendString));

                if (searchTask.IsCompleted && !searchTask.IsFaulted && !searchTask.IsCanceled)
                {
                    var searchResponse = searchTask?.Result?.Search;

                    // When the user picked a sort option other than the service default, the
                    // filter response is re-requested using the chosen sort's URL, so that counts
                    // and results match the active sort. The default index is 1 for Keyword
                    // searches and 0 for every other type.
                    if (searchResponse != null && _linkedSearchResultsViewModel.CurrentSortByIdx != null && _linkedSearchResultsViewModel.CurrentSortByIdx != CheckIdx)

                    {
                        // Uses the URL of the sort option at the linked view model's index. An
                        // index past the end of the list yields null, which cleans to an empty
                        // string, so no second request is made.
                        apiUrl = CleanFiltersPagingApiUrl(searchResponse.SearchConfig.SearchResultsSortBy.ElementAtOrDefault((int)_linkedSearchResultsViewModel.CurrentSortByIdx)?.ApiUrl);

                        if (!string.IsNullOrEmpty(apiUrl))
                        {
                            Task<SearchResponse> srcTask;

                            // The second request goes to the keyword endpoint for Keyword searches
                            // and to the category endpoint for every other type, including sale
                            // and clearance types.
                            if (SearchType == SearchType.Keyword)
                            {
                                srcTask = _catalogueService.GetSearchResultsByKeyword(apiUrl);
                            }
                            else
                            {
                                srcTask = _catalogueService.GetSearchResultsByCategory(apiUrl);
                            }
                            
                            await TaskRunner.RunSafe(srcTask);

                            // If the second request fails, searchResponse keeps the first
                            // response's payload.
                            if (srcTask.IsCompleted && !srcTask.IsFaulted && !srcTask.IsCanceled)
                            {
                                searchResponse = srcTask?.Result?.Search;
                            }
                        }
                    }

                    if (searchResponse != null)
                    {
                        Currency = searchTask?.Result?.Currency;
                        
                        if (searchResponse.SearchConfig != null)
                        {
                            SearchConfig = searchResponse.SearchConfig;
                            int.TryParse(searchResponse.SearchConfig.TotalResults, out var totalresults);
                            TotalResults = totalresults;
                        }

                        if (searchResponse.SearchFilter != null)
                        {
                            // Both sides are cloned, so the merge below does not change the lists
                            // already held by this or the linked view model. Union keeps current
                            // groups first and adds response groups whose DisplayName, ignoring
                            // case, is not already present.
                            var currentFilters = SearchFilters.Clone();
                            var existingFilters = currentFilters.Union(searchResponse.SearchFilter.Clone(), new SearchFilterCompare()).ToList();

                            // Reorders the merged list so that stock groups come first and all
                            // other groups follow in their existing order. GetNumberOfStockFilters
                            // then gives the insert position for the sort group.
                            var stockFilters = existingFilters.Where(group => IsStockFilter(group)).ToList();
                            var categoryFilters = existingFilters.Where(group => !(IsStockFilter(group))).ToList();

                            if (stockFilters != null && categoryFilters != null)
                            {
                                stockFilters.AddRange(categoryFilters);
                            }

                            existingFilters = stockFilters;
                            // Every group except "isort" is hidden and emptied, then shown again
                            // with the response's options when a response group has exactly the
                            // same DisplayName. Groups missing from the response therefore stay in
                            // the list, hidden and without options, while the sort group keeps its
                            // options.
                            foreach (var existingFilter in existingFilters)
                            {
                                if (!existingFilter.Name.Equals("isort", StringComparison.OrdinalIgnoreCase))
                                {
                                    existingFilter.Display = false;
                                    existingFilter.FilterOptions.Clear(); //to avoid duplicate entries
                                }

                                foreach (var filter in searchResponse.SearchFilter)
                                {
                                    if (existingFilter.DisplayName == filter.DisplayName)
                                    {
                                        existingFilter.Display = true;
                                        existingFilter.FilterOptions = filter.FilterOptions;
                                    }
                                }
                            }

                            // Assigning through the property replaces the whole list with the
                            // merged one.
                            SearchFilters = existingFilters;

                            // The response's sort options rebuild the "isort" group, because the
                            // merge above kept the old one.
                            if (ShouldShowHorizontalFilter())
                            {
                                var searchResultsSortBy = searchResponse.SearchConfig?.SearchResultsSortBy;
                                if (searchResultsSortBy != null)
                                {
                                    AddSortByAsSearchFilter(existingFilters, searchResultsSortBy);
                                    RemoveSortFromClearedFiltersPage(searchResponse.SearchConfig?.ClearedFiltersPage, searchResultsSortBy);
                                }   
                            }

                            if (SearchType.IsSaleClearance())
                            {
                                RemovePriceSliderOption();
                            }

                            // Runs after the possible removal of the price group, so the bounds
                            // come from the new response only when a price group survives.
                            ExtractPriceFilterOptions();
                        }

                        // The linked view model gets the search payload that was finally chosen,
                        // which may come from the sort-specific second request.
                        if (_linkedSearchResultsViewModel != null && LinkFilterResponsesDirectToSearchResults)
                        {
                            _linkedSearchResultsViewModel.Search = searchResponse;
                            _linkedSearchResultsViewModel.UpdateFromLoadedSearch(searchResponse);
                        }

                        LastSaleSearchedResponse = searchResponse;
                        // Stores the originally requested URL without paging and sort, not the
                        // sort-specific URL, so later price changes build on the user's filter
                        // URL.
                        currentApiUrl = CleanFiltersPagingApiUrl(requestedApi);
                    }
                    else
                    {
                        // Re-assigns the current list through the property, then notifies the view
                        // that the response had no Search payload.
                        SearchFilters = searchFilters;
                        NoResults?.Invoke();
                    }
                }
            }

            PrepareSelectedFilters();
        }

        /// <summary>
        /// Adds the DisplayName of each group that has a "true" option to the shared
        /// SearchResultViewModel.PreselectedFilters, skipping names already there. When that shared
        /// list is null the comparison with false fails, so nothing is added and nothing throws.
        /// </summary>
        public void PreparePreselectedFilters()
        {
            if (SearchFilters != null)
            {
                foreach (var searchFilter in this.SearchFilters)
                {
                    if (searchFilter.FilterOptions != null && searchFilter.DisplayName != null)
                    {
                        if (searchFilter.FilterOptions.Where(a => a?.Selected?.ToLower() == "true").Any())
                        {
                            if (SearchResultViewModel.PreselectedFilters?.Contains(searchFilter.DisplayName) == false)
                            {
                                SearchResultViewModel.PreselectedFilters.Add(searchFilter.DisplayName);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each group with a "true" option whose name is not preselected, any SelectedFilters
        /// entry with the same DisplayName is replaced by the current group instance. The name is
        /// also added once to the shared SearchResultViewModel.StoredFilters. Groups that lose all
        /// selections are not removed here.
        /// </summary>
        public void PrepareSelectedFilters()
        {
            if (SearchFilters != null)
            {
                foreach (var item in SearchFilters)
                {
                    if (item.FilterOptions != null)
                    {
                        if (item.FilterOptions.Where(a => a?.Selected?.ToLower() == "true").Any())
                        {
                            if (SearchResultViewModel.PreselectedFilters.Contains(item.DisplayName) == false)
                            {
                                if (SelectedFilters.Where(a => a.DisplayName == item.DisplayName).ToList().IsNullOrEmpty() == false)
                                    SelectedFilters.RemoveAll(i => i.DisplayName == item.DisplayName);

                                if(SelectedFilters.Where(a => a.DisplayName == item.DisplayName).ToList().IsNullOrEmpty())
                                    SelectedFilters.Add(item);

                                if (SearchResultViewModel.StoredFilters.Contains(item.DisplayName) == false)
                                    SearchResultViewModel.StoredFilters.Add(item.DisplayName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups each filter's options by Name ignoring case and logs one content issue per
        /// repeated name, listing the options' values. For example, options "Red" (red) and "RED"
        /// (red-2) under "colour" produce the text "colour | Red (red, red-2)".
        /// </summary>
        private void CheckDuplicateFilters()
        {
            foreach (var searchFilter in SearchFilters)
            {
                var duplicateOptions = searchFilter.FilterOptions
                    .GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
                    .Where(x => x.Count() > 1);

                foreach (var duplicateOption in duplicateOptions)
                {
                    var values = string.Join(", ", duplicateOption.Select(x => x.Value));
                    _loggingProvider.TrackContentIssue("content", "filter_option_duplicate_name", new Dictionary<string, string>
                    {
                        { "text", $"{searchFilter.Name} | {duplicateOption.Key} ({values})" },
                        { "url", currentApiUrl },
                        { "lang", _clientSession.Country?.SelectedLanguage.LanguageCode ?? string.Empty }
                    });
                }
            }
        }

        /// <summary>
        /// Counts groups that IsStockFilter accepts. AddSortByAsSearchFilter uses the count as its
        /// insert index, which places the sort group right after the stock groups when they lead
        /// the list.
        /// </summary>
        public int GetNumberOfStockFilters()
        {
            var count = 0;

            if(SearchFilters != null)
            {
                foreach (var searchFilter in SearchFilters)
                {
                    if(IsStockFilter(searchFilter)){
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Price values are carried in the option Name and identified by the option Value "min",
        /// "max", "from" or "to". Any value that is missing or cannot be parsed becomes 0.
        /// </summary>
        private void ExtractPriceFilterOptions()
        {
            var priceFilter = SearchFilters?.FirstOrDefault(obj => obj.Name.ToLower() == "price")?.FilterOptions;
            if (priceFilter != null)
            {
                int.TryParse(priceFilter.FirstOrDefault(x => x.Value.Equals("min"))?.Name, out var priceMin);
                PriceFilterMinValue = priceMin;

                int.TryParse(priceFilter.FirstOrDefault(x => x.Value.Equals("max"))?.Name, out var priceMax);
                PriceFilterMaxValue = priceMax;

                int.TryParse(priceFilter.FirstOrDefault(x => x.Value.Equals("from"))?.Name, out var priceFromValue);
                PriceFilterFromValue = priceFromValue;

                int.TryParse(priceFilter.FirstOrDefault(x => x.Value.Equals("to"))?.Name, out var priceToValue);
                PriceFilterToValue = priceToValue;

                // When neither from nor to parsed to a non-zero value, the "min_price" and
                // "max_price" entries are tried instead.
                if (PriceFilterFromValue == 0 && PriceFilterToValue == 0)
                {
                   int.TryParse(priceFilter.FirstOrDefault(x => x.Value.Equals("min_price"))?.Name, out var priceFromMinValue);
                    PriceFilterFromValue = priceFromMinValue;

                    int.TryParse(priceFilter.FirstOrDefault(x => x.Value.Equals("max_price"))?.Name, out var priceToMaxValue);
                   PriceFilterToValue = priceToMaxValue;
                }

                // Unset or out-of-range ends snap to the bounds. For example, with min 500 and max
                // 20000, a missing from and a to of 8000 give from 500 and to 8000, and a to of
                // 25000 gives 20000.
                if (PriceFilterFromValue < 1 || PriceFilterFromValue <= PriceFilterMinValue)
                {
                    PriceFilterFromValue = PriceFilterMinValue;
                }

                if (PriceFilterToValue < 1 || PriceFilterToValue >= PriceFilterMaxValue)
                {
                    PriceFilterToValue = PriceFilterMaxValue;
                }
            }
        }

        /// <summary>
        /// Appends the listed elements joined with hyphens as one ExcludeDataElements parameter,
        /// e.g. { "results", "suggestions" } gives "ExcludeDataElements=results-suggestions".
        /// </summary>
        private string AddExcludedDataElementsToUrl(string url, string[] dataElements)
        {
            // Keyword searches (every search type named with "Keyword") append to an existing
            // query string and all others start one.
            var appendSymbol = this.SearchType.ToString().Contains("Keyword") ? "&" : "?";

            url += $"{appendSymbol}ExcludeDataElements={string.Join("-", dataElements)}";
            return url;
        }

        /// <summary>
        /// In modal use the filters are fetched here, with results excluded except for sale-event
        /// searches; otherwise the cleaned URL goes to GetResults. Both paths strip a trailing
        /// "&amp;Filters=" and trailing underscores, then any sort or paging tail.
        /// </summary>
        public async Task FilterSelected(string apiUrl)
        {
            if (IsModal)
            {
                await GetFiltersAsync(CleanFiltersPagingApiUrl(CleanApiUrl(apiUrl)), !_linkedSearchResultsViewModel.IsSaleEvent());
            }
            else
            {
                GetResults.Invoke(CleanFiltersPagingApiUrl(CleanApiUrl(apiUrl)), !_linkedSearchResultsViewModel.IsSaleEvent());
            }
        }

        /// <summary>
        /// Sends a select or deselect analytics event for the tapped option, skipping the sort
        /// group, then builds the option's URL and forwards it. The option's Selected value still
        /// holds its state before the tap, which decides the event name.
        /// </summary>
        public async Task FilterSelected(FilterOption filterOption, string filterCategory = "")
        {
            if (!string.Equals(filterCategory, "isort", StringComparison.OrdinalIgnoreCase))
            {
                // An option not yet marked "true" is being selected, so its tap is reported as
                // filter_option_select. A null option also takes this branch, with an empty name.
                var eventName = filterOption?.Selected != "true" ? "filter_option_select" : "filter_option_deselect";
                var eventParameters = new Dictionary<object, object>
                {
                    { eventName, filterOption?.Name ?? string.Empty }
                };

                if (!string.IsNullOrEmpty(filterCategory))
                {
                    eventParameters.Add("expanded_filter", filterCategory);
                }

                _analyticsService.SendEventToFirebase("filter", eventParameters);
            }

            var apiUrl = GetApiUrlForFilterOption(filterOption);
            await FilterSelected(apiUrl);
        }

        /// <summary>
        /// Sale-event searches build their URL from the applied-pair set. Other searches use the
        /// option's own ApiUrl, or the owning group's BaseUrl plus the option's Url when ApiUrl is
        /// blank, lower-cased and stripped of sort and paging. A null option or null filter list
        /// gives an empty string.
        /// </summary>
        public string GetApiUrlForFilterOption(FilterOption filterOption)
        {
            if (_linkedSearchResultsViewModel?.IsSaleEvent() ?? false)
            {
                // A null option passes a null group as well, which makes BuildSaleEventSearchUrl
                // clear every applied pair.
                var saleEventFilter = filterOption != null ? SearchFilters.Find(f => f.FilterOptions.Contains(filterOption)) : null;
                return BuildSaleEventSearchUrl(saleEventFilter, filterOption);
            }

            if (filterOption != null && SearchFilters != null)
            {
                var searchFilter = SearchFilters.FirstOrDefault(f => f.FilterOptions.Contains(filterOption));

                // Deselecting a sale option outside the "gb" country clears the option's Url on
                // the shared option object, so the fallback URL below becomes the group's BaseUrl
                // alone. Later calls also see the empty Url.
                if (filterOption.Selected == "true" && filterOption.Name.ToLower().Contains("sale") && _clientSession.Country.CountryCode != "gb")
                {
                    filterOption.Url = string.Empty;
                }

                var apiUrl = string.IsNullOrWhiteSpace(filterOption.ApiUrl) ? searchFilter?.BaseUrl + filterOption.Url : filterOption.ApiUrl;
                apiUrl = apiUrl.ToLower();

                // For the item-number endpoint, the exclusion parameter is moved after an
                // ampersand and an empty filters parameter is added, e.g. "pageindex=0" becomes
                // "pageindex=0&filters=". The URL is already lower-cased, so these matches are
                // exact.
                if (apiUrl.Contains("getsearchresultsforitemnumbers"))
                {
                    apiUrl = apiUrl.Replace("%3fexcludedataelements=", "&excludedataelements=");
                    apiUrl = apiUrl.Replace("?excludedataelements=", "&excludedataelements=");
                    apiUrl = apiUrl.Replace("pageindex=0", "pageindex=0&filters=");
                }

                return CleanFiltersPagingApiUrl(apiUrl);
            }

            return string.Empty;
        }

        /// <summary>
        /// Toggles the (group Name, option Value) pair in the applied set, then builds a page-0 URL
        /// from the linked view model's initial URL, every applied pair and the current sort
        /// option. The base address comes from the app config when one is set.
        /// </summary>
        private string BuildSaleEventSearchUrl(SearchFilter searchFilter, FilterOption filterOption)
        {
            var appliedFilter = (searchFilter?.Name, filterOption?.Value);

            // An option with no Name or no Value clears every applied pair, which is how
            // ClearFiltersAsync resets a sale-event search.
            if (filterOption?.Name == null || filterOption?.Value == null)
            {
                _appliedSaleEventFilters.Clear();
            }
            else if (_appliedSaleEventFilters.Contains(appliedFilter))
            {
                _appliedSaleEventFilters.Remove(appliedFilter);
            }
            else
            {
                _appliedSaleEventFilters.Add(appliedFilter);
            }

            return SearchQuery.CreateFromFilterCollection(_linkedSearchResultsViewModel.InitialApiUrl, _appliedSaleEventFilters.AsEnumerable(), SortOption, 0)
                .CreateUrl(_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.shop.example/");
        }

        /// <summary>
        /// Passes the stored URL, cleaned again, to GetResults with false as the second argument.
        /// </summary>
        public void ApplySelection()
        {
            GetResults.Invoke(CleanFiltersPagingApiUrl(currentApiUrl), false);
        }

        /// <summary>
        /// The match is case-sensitive and only removes the trailing "&amp;Filters=" occurrence;
        /// trailing underscores are trimmed afterwards. For example "x?a=1&amp;Filters=" becomes
        /// "x?a=1", and "cat/red__" becomes "cat/red".
        /// </summary>
        private static string CleanApiUrl(string apiUrl)
        {
            if (apiUrl.EndsWith("&Filters="))
            {
                apiUrl = apiUrl.Remove(apiUrl.LastIndexOf("&Filters="));
            }

            return apiUrl.TrimEnd('_');
        }

        /// <summary>
        /// Returns the names of the options marked "true" as one display string, with how many
        /// there are. A group holding from or to entries is instead shown as a formatted price
        /// range, while the count still reflects only the "true" options.
        /// </summary>
        public static Tuple<string, int> SelectedFiltersList(List<FilterOption> options)
        {
            var concatOptions = "";
            var selectedOptionCount = 0;
            // Resolved from the container on each call because the method is static.
            var country = Ioc.Default.GetRequiredService<IClientSession>().Country;
            foreach (var filterOption in options)
            {
                if (filterOption.Selected?.ToLower() == "true")
                {
                    // For right-to-left languages the comma follows a space after the name ("Red
                    // ,") instead of the name ("Red, ").
                    var delimiter = (country?.SelectedLanguage?.IsRightToLeft == true) ? $"{filterOption.Name} ," : $"{filterOption.Name}, ";
                    concatOptions += delimiter;
                    selectedOptionCount++;
                }
            }

            if (options.Any(x => x.Value?.ToLower() == "from") || options.Any(x => x.Value?.ToLower() == "to"))
            {
                // Only one of from or to needs to exist to reach this line; a missing one reads as 0.
                int.TryParse(options.FirstOrDefault(x => x.Value?.ToLower() == "from")?.Name, out var PriceFilterFromValue);
                int.TryParse(options.FirstOrDefault(x => x.Value?.ToLower() == "to")?.Name, out var PriceFilterToValue);
                // Values are divided by 100 and rounded down before formatting, e.g. from "2099"
                // and to "5000" show as the currency's formatting of 20 and 50. If the current
                // session, content config or currency is null, the prices format as empty text
                // around " - ".
                concatOptions = $"{TelmeZo.Models.ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(PriceFilterShedPenceRoundDown(PriceFilterFromValue))} - {TelmeZo.Models.ClientSession.Current?.ContentConfig?.Currency?.FormattedPrice(PriceFilterShedPenceRoundDown(PriceFilterToValue))}";
            }

            // Removes the separator left after the last name, along with any leading or trailing
            // spaces or commas.
            concatOptions = concatOptions.Trim(' ', ',');
            return new Tuple<string, int>(concatOptions, selectedOptionCount);
        }

        /// <summary>
        /// Builds the tag text only, e.g. ("colour", 2) gives
        /// "filter-menu-2-removed-from-colour-filter-grouping". A null or empty category gives an
        /// empty string.
        /// </summary>
        public string RemoveFilterGATag(string categoryName, int filterOption)
        {
            if (!categoryName.IsNullOrEmpty())
            {
                var gaTagString = $"filter-menu-{filterOption}-removed-from-{categoryName}-filter-grouping";

                return gaTagString;
            }
            return string.Empty;
        }

        public void RemoveFilterAnalyticsEvent(string categoryName, int filterOption)
        {
            RemoveFilterGATag(categoryName, filterOption);
        }

        /// <summary>
        /// Same format as RemoveFilterGATag with "selected" in place of "removed".
        /// </summary>
        public string AddFilterGATag(string categoryName, int filterOption)
        {
            if (!categoryName.IsNullOrEmpty())
            {
                var gaTagString = $"filter-menu-{filterOption}-selected-from-{categoryName}-filter-grouping";

                return gaTagString;
            }
            return string.Empty;
        }

        public void AddFilterAnalyticsEvent(string categoryName, int filterOption)
        {
            AddFilterGATag(categoryName, filterOption);
        }

        /// <summary>
        /// Needs both bands to be non-zero, e.g. (10, 50) gives "filter-menu-price-range-10-50";
        /// any zero band gives an empty string.
        /// </summary>
        public string PriceFilterAdjustedGATag(int lowband = 0, int highband = 0)
        {
            if (lowband != 0 && highband != 0)
            {
                var gaTagString = $"filter-menu-price-range-{lowband}-{highband}";

                return gaTagString;
            }
            return string.Empty;
        }

        public void PriceFilterAdjustedAnalyticsEvent(int lowband = 0, int highband = 0)
        {
            PriceFilterAdjustedGATag(lowband, highband);
        }

        /// <summary>
        /// Both the keyword and the brand name must be non-empty, e.g. ("shoe", "Acme") gives
        /// "filter-menu-brand-filter-search-shoe-Acme".
        /// </summary>
        public string KeywordSearchFilterSelectedGATag(string searchKeyword, string selectedBrandName)
        {
            if (!searchKeyword.IsNullOrEmpty() && !selectedBrandName.IsNullOrEmpty())
            {
                var gaTagString = $"filter-menu-brand-filter-search-{searchKeyword}-{selectedBrandName}";

                return gaTagString;
            }
            return string.Empty;
        }

        public void KeywordSearchFilterSelectedAnalyticsEvent(string searchKeyword, string selectedBrandName)
        {
            KeywordSearchFilterSelectedGATag(searchKeyword, selectedBrandName);
        }

        /// <summary>
        /// Ends with "-noresultsfound"; UpdateFilteredBrands reaches it through
        /// NoBrandsForKeywordAnalyticsEvent when the search finds nothing.
        /// </summary>
        public string NoBrandsForKeywordsGATag(string searchKeyword)
        {
            if (!searchKeyword.IsNullOrEmpty())
            {
                var gaTagString = $"filter-menu-brand-filter-search-{searchKeyword}-noresultsfound";

                return gaTagString;
            }
            return string.Empty;
        }

        public void NoBrandsForKeywordAnalyticsEvent(string searchKeyword)
        {
            NoBrandsForKeywordsGATag(searchKeyword);
        }

        /// <summary>
        /// Refreshes SelectedFilters first so the tag covers the latest selections. The result is
        /// empty when no group has a "true" option or TotalResults is 0.
        /// </summary>
        public string ApplyFiltersGATag()
        {
            PrepareSelectedFilters();
            var filtersDataString = BuildFiltersAnalyticsString();

            if (filtersDataString != "" && this.TotalResults != 0)
            {
                var gaTagString = $"filter-menu-brand-filter-search-{filtersDataString}-resultscount:{this.TotalResults}";

                return gaTagString;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sends filter_apply with a summary of SelectedFilters, refreshed just before. When a sort
        /// group is among them, a separate sort_type event carries the name of its first option
        /// with any non-empty Selected value, not only "true".
        /// </summary>
        public void ApplyFiltersAnalyticsEvent()
        {
            this.ApplyFiltersGATag();
            PrepareSelectedFilters();

            var filtersData = this.BuildFiltersFirebaseAnalyticsString();

            _analyticsService.SendEventToFirebase("filter", "filter_apply", filtersData);

            var sortTypeFilter = SelectedFilters?.FirstOrDefault(filter => string.Equals(filter.Name, "isort", StringComparison.OrdinalIgnoreCase));
            var sortTypeFilterInput = sortTypeFilter?.FilterOptions?.FirstOrDefault(option => !string.IsNullOrEmpty(option.Selected));
            if(sortTypeFilterInput != null)
            {
                _analyticsService.SendEventToFirebase("PLP","sort_type", sortTypeFilterInput.Name);
            }
            
        }

        /// <summary>
        /// Emptying SelectedFilters makes the next apply summary start fresh.
        /// </summary>
        public void ClearAllFiltersAnalyticsEvent()
        {
            SelectedFilters.Clear();

            _analyticsService.SendEventToFirebase("filter", "filter_clear", "All");
        }


        public string FilterTrayExpandedGATag(string categoryName)
        {
            if (!categoryName.IsNullOrEmpty())
            {
                var gaTagString = "filter-menu-" + categoryName + "-expanded";

                return gaTagString;
            }
            return string.Empty;
        }

        public void FilterTrayExpandedEvent(string categoryName)
        {
            if (!categoryName.IsNullOrEmpty())
            {
                FilterTrayExpandedGATag(categoryName);
            }
        }

        /// <summary>
        /// Reports which filter opened the panel, or "Open" when none was given.
        /// </summary>
        public void FiltersOpenedEvent(string selectedFilter)
        {
            _analyticsService.SendEventToFirebase("filter", "filter_box", string.IsNullOrEmpty(selectedFilter) ? "Open" : selectedFilter);
        }

        public void FiltersCancelledEvent()
        {
            _analyticsService.SendEventToFirebase("filter", "filter_box", "Close");
        }

        /// <summary>
        /// Both lists are rebuilt from SearchFilters on every read, so they follow the current
        /// order and sorting of the main list.
        /// </summary>
        public IList<SearchFilter> StockSearchFilters => FilterSearchFilters(true);

        public IList<SearchFilter> NonStockSearchFilters => FilterSearchFilters(false);

        private IList<SearchFilter> FilterSearchFilters(bool isStockFilter)
        {
            return SearchFilters?.Where(filter => IsStockFilter(filter) == isStockFilter).ToList();
        }

        /// <summary>
        /// Sale-event searches clear the applied pairs and fetch the unfiltered sale-event URL.
        /// Other searches use the cleared-filters page URL when there is one, otherwise the current
        /// page URL without its "Filters" query parameter. If neither URL exists, nothing happens.
        /// </summary>
        public async Task ClearFiltersAsync()
        {
            if (_linkedSearchResultsViewModel.IsSaleEvent())
            {
                _appliedSaleEventFilters.Clear();
                // With a null option the analytics event is sent as a select with an empty name,
                // and the URL path clears the pair set again.
                await FilterSelected(null, null);
            }
            else if (SearchConfig?.ClearedFiltersPage?.ApiUrl != null)
            {
                await FilterSelected(CleanFiltersPagingApiUrl(SearchConfig.ClearedFiltersPage.ApiUrl));
            }
            else if (SearchConfig?.CurrentPage?.ApiUrl != null)
            {
                await FilterSelected(CleanFiltersPagingApiUrl(RemoveQueryStringByKey(SearchConfig.CurrentPage.ApiUrl, "Filters")));
            }
        }

        /// <summary>
        /// Adds the sort options as a filter, placed after the stock filters.
        /// </summary>
        private void AddSortByAsSearchFilter(List<SearchFilter> searchFilters, List<SearchResultsSortBy> searchResultsSortBy)
        {
            // Any earlier sort group is removed first, so repeated calls leave exactly one "isort"
            // group in the list.
            searchFilters.RemoveAll(filter => string.Equals(filter.Name, "isort", StringComparison.OrdinalIgnoreCase));

            // Each sort option becomes a filter option. The selected one gets its own isort token
            // removed from its URL, so tapping it again requests the unsorted listing. The group's
            // BaseUrl copies the first group's, or is empty when the list is empty.
            var firstSearchFilter = new SearchFilter
            {
                Name = "isort",
                DisplayName = _translationProvider.Translate("Sort By"),
                BaseUrl = searchFilters.FirstOrDefault()?.BaseUrl ?? string.Empty,
                FilterOptions = searchResultsSortBy.ConvertAll(sortOption => new FilterOption
                {
                    Value = sortOption.Value,
                    Name = sortOption.DisplayName,
                    ApiUrl = sortOption.IsSelected ? RemoveSortOptionFromApiUrl(sortOption.ApiUrl, sortOption.Value) : sortOption.ApiUrl,
                    Selected = sortOption.Selected
                })
            };

            // The insert position is counted after the old sort group is removed, so the sort
            // group lands after the stock groups.
            searchFilters.Insert(GetNumberOfStockFilters(), firstSearchFilter);
        }

        /// <summary>
        /// Removes the selected sort token from the cleared-filters page URL by changing the shared
        /// Page object, so clearing filters also drops the active sort. Nothing changes when no
        /// option is selected or the page is null.
        /// </summary>
        private static void RemoveSortFromClearedFiltersPage(Page page, List<SearchResultsSortBy> searchResultsSortBy)
        {
            var selectedOption = searchResultsSortBy.FirstOrDefault(sortOption => sortOption.IsSelected);
            if (selectedOption != null && page != null)
            {
                page.ApiUrl = RemoveSortOptionFromApiUrl(page.ApiUrl, selectedOption.Value);
            }
        }

        /// <summary>
        /// Removes "isort-" plus the value with spaces encoded as %20, ignoring case, e.g. value
        /// "price high" removes "isort-price%20high". Any separator next to the token stays.
        /// </summary>
        private static string RemoveSortOptionFromApiUrl(string apiUrl, string sortByValue)
        {
            return apiUrl.Replace("isort-" + sortByValue.Replace(" ", "%20"), string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A config matches when any of its URL fragments occurs in CurrentApiUrl, and the first
        /// match wins. As a side effect its price step size replaces PriceFilterPickerStepSize.
        /// </summary>
        public bool ShouldShowHorizontalFilter()
        {
            var searchCategoryHorizontalFilterConfig = _valueProvider.EnrichedPlpFiltering?.SearchCategoryHorizontalFilterConfigs?.FirstOrDefault(config =>
                config.SearchCategoryHorizontalFilterUrls?.Any(x => CurrentApiUrl.Contains(x)) == true);

            if (searchCategoryHorizontalFilterConfig != null)
            {
                PriceFilterPickerStepSize = searchCategoryHorizontalFilterConfig.PriceFilterPickerStepSize;
                return true;
            }

            return false;
        }

        /// <summary>
        /// SelectedFilter is always updated to the lowercased name at the index, taken from the
        /// non-stock list or the full list, even when the result is false. SearchCategoryThumbnail
        /// is set only when a thumbnail config matches the current URL and lists that filter name,
        /// ignoring case.
        /// </summary>
        public bool ShouldUseImageFilter(int selectedFilterIndex, bool useNonStockFilters)
        {
            var enrichedFilters = _valueProvider.EnrichedPlpFiltering;

            var searchCategoryUrlIsAvailable = enrichedFilters?.SearchCategoryThumbnails?.Any(thumbnail => thumbnail.SearchCategoryUrl.Any(url => CurrentApiUrl.Contains(url))) == true;

            SelectedFilter = useNonStockFilters
                ? NonStockSearchFilters?.ElementAtOrDefault(selectedFilterIndex)?.Name.ToLower()
                : SearchFilters?.ElementAtOrDefault(selectedFilterIndex)?.Name.ToLower();

            var searchCategoryThumbnail = enrichedFilters?.SearchCategoryThumbnails?.FirstOrDefault(thumbnail => thumbnail.SearchCategoryUrl.Any(url => CurrentApiUrl.Contains(url)));

            var filterNameIsAvailable = searchCategoryThumbnail?.Filters?.Any(filter => string.Equals(filter.FilterName, SelectedFilter, StringComparison.OrdinalIgnoreCase)) == true;

            if (searchCategoryUrlIsAvailable && filterNameIsAvailable)
            {
                SearchCategoryThumbnail = searchCategoryThumbnail;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the panel state under fixed keys, and PrepareForReUse reads it back under the same
        /// names, so a key renamed in one method must be renamed in the other. SelectedFilters, the
        /// linked view model, the previous filters and the sale-event pairs are not cached here.
        /// </summary>
        public override async Task PrepareForRecycle()
        {
            await this.CacheValue(SearchConfig, "SearchConfig");
            await this.CacheValue(SearchFilters, "SearchFilters");
            await this.CacheValue(TotalResults, "TotalResults");
            await this.CacheValue(CurrentApiUrl, "CurrentApiUrl");
            await this.CacheValue(IsModal, "IsModal");
            await this.CacheValue(PriceFilterMinValue, "PriceFilterMinValue");
            await this.CacheValue(PriceFilterMaxValue, "PriceFilterMaxValue");
            await this.CacheValue(PriceFilterFromValue, "PriceFilterFromValue");
            await this.CacheValue(PriceFilterToValue, "PriceFilterToValue");
            await this.CacheValue(SearchType, "SearchType");
            await this.CacheValue(Currency, "Currency");
            await this.CacheValue(ExpandedPanels, "ExpandedPanels");
            await this.CacheValue(ExpandedOptions, "ExpandedOptions");
        }
        /// <summary>
        /// CurrentApiUrl is restored through its setter, so it is cleaned again; cleaning an
        /// already clean URL leaves it unchanged.
        /// </summary>
        public override async Task PrepareForReUse()
        {
            SearchConfig = await this.GetFromCache<SearchSearchConfiguration>("SearchConfig");
            SearchFilters = await this.GetFromCache<List<SearchFilter>>("SearchFilters");
            TotalResults = await this.GetFromCache<int>("TotalResults");
            CurrentApiUrl = await this.GetFromCache<string>("CurrentApiUrl");
            IsModal = await this.GetFromCache<bool>("IsModal");
            PriceFilterMinValue = await this.GetFromCache<int>("PriceFilterMinValue");
            PriceFilterMaxValue = await this.GetFromCache<int>("PriceFilterMaxValue");
            PriceFilterFromValue = await this.GetFromCache<int>("PriceFilterFromValue");
            PriceFilterToValue = await this.GetFromCache<int>("PriceFilterToValue");
            SearchType = await this.GetFromCache<SearchType>("SearchType");
            Currency = await this.GetFromCache<Currency>("Currency");
            ExpandedPanels = await this.GetFromCache<List<string>>("ExpandedPanels");
            ExpandedOptions = await this.GetFromCache<List<string>>("ExpandedOptions");
        }

        #region Helpers

        /// <summary>
        /// Counts two filter groups as equal when their DisplayName matches ignoring case. The
        /// Union merge in GetFiltersAsync uses this comparer.
        /// </summary>
        public class SearchFilterCompare : IEqualityComparer<SearchFilter>
        {
            public bool Equals(SearchFilter x, SearchFilter y)
            {
                if (string.Equals(x.DisplayName, y.DisplayName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                return false;
            }

            public int GetHashCode(SearchFilter obj)
            {
                return obj.Name?.GetHashCode() ?? 0;
            }
        }

        /// <summary>
        /// Relies on GetSortedFilterOptions having filled SortedFilterOptions. Options are kept
        /// when their lower-cased Name contains the lower-cased term, and a null term keeps every
        /// option.
        /// </summary>
        public void UpdateFilteredBrands(string searchTerm, bool isAndroid = false)
        {
            FilteredBrandOptions = SortedFilterOptions.SelectMany(i => i).ToList();
            FilteredBrandOptions = FilteredBrandOptions.FindAll(option =>
                option.Name.ToLower().Contains(searchTerm?.ToLower() ?? string.Empty));

            if (isAndroid)
            {
                // On Android a placeholder option named "SearchBar", carrying the term, goes first
                // whenever there are matches or a term was typed. Its position keeps the search
                // field at the top of the list.
                if (FilteredBrandOptions.Count > 0 || !string.IsNullOrEmpty(searchTerm))
                {
                    FilteredBrandOptions.Insert(0, new FilterOption
                    {
                        Name = "SearchBar",
                        Value = searchTerm
                    });
                }

                // A count of one here means only the placeholder remains, so a translated "No
                // results found..." option follows it and the no-brands analytics tag is built.
                // For example, the term "zz" with no matches gives [SearchBar, No results
                // found...], while an empty term with no options leaves the list empty.
                if (FilteredBrandOptions.Count == 1)
                {
                    FilteredBrandOptions.Add(new FilterOption
                    {
                        Name = _translationProvider.Translate("No results found") + "..."
                    });

                    NoBrandsForKeywordAnalyticsEvent(searchTerm);
                }
            }
        }

        /// <summary>
        /// Names are compared in lower case, so a mixed-case filterName finds no group and leaves
        /// SortedFilterOptions empty.
        /// </summary>
        public void GetSortedFilterOptions(string filterName)
        {
            var filterOptions = SearchFilters?.FirstOrDefault(a => a.Name?.ToLower() == filterName)?.FilterOptions ?? new List<FilterOption>();

            SortedFilterOptions = new List<List<FilterOption>>();

            if (filterOptions.Count > 0)
            {
                // Orders by the numeric value of each option's Count, highest first, before any
                // grouping.
                var intFilterOptions = filterOptions
                    .OrderByDescending(option => Convert.ToInt32(option.Count)).ToList();

                //Make Title Case Here since the IoS grouping cannot handle the logic
                intFilterOptions.ForEach(option => option.Name = option.Name.ToTitleCase());

                var intSortedOptions = new List<FilterOption>();
                List<FilterOption> filteredOptions = intFilterOptions;
                // With six or more options, the five highest counts form a leading group and the
                // rest are grouped by initial. With fewer than six, every option is grouped by
                // initial and there is no leading group; for example, eight options give a group
                // of five and three options to group.
                if (intFilterOptions.Count >= 6)
                {
                    intSortedOptions = intFilterOptions?.Take(5).ToList() ?? new List<FilterOption>();
                    filteredOptions = intFilterOptions.Skip(5).ToList();
                }

                if (!filteredOptions.IsNullOrEmpty())
                {
                    // Groups by the upper-cased first character of the title-cased names, sorted
                    // by name so each group is alphabetical.
                    var groupedOptions = filteredOptions?.ToList().OrderBy(Option => Option.Name).GroupBy(x => x.Name.ToUpper()[0]).ToList();
                    var numberValues = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
                    var alphabet = new List<string>() { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

                    if (!intSortedOptions.IsNullOrEmpty())
                    {
                        SortedFilterOptions.Add(intSortedOptions);
                    }

                    if (groupedOptions != null)
                    {
                        // All digit-initial groups are merged into one list placed before the
                        // letter groups.
                        var numbers = groupedOptions.Where(a => numberValues.Contains(a.Key.ToString().ToUpper())).ToList()
                            .SelectMany(group => group).ToList();

                        if (numbers.Count > 0)
                        {
                            SortedFilterOptions.Add(numbers);
                        }

                        // Letter groups are added in A-to-Z order and empty letters are skipped,
                        // so SortedFilterOptions only holds non-empty groups.
                        foreach (var letter in alphabet)
                        {
                            var matching = groupedOptions.Where(a => a.Key.ToString().ToUpper() == letter);

                            if (matching.Any())
                            {
                                SortedFilterOptions.Add(matching.ToList().SelectMany(group => group).ToList());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers each group that has selections from 1 and separates groups with "|", e.g. Colour
        /// (Red, Blue) and Size (8) give "1_Colour: Red Blue|2_Size: 8|". Missing names show as "No
        /// Name".
        /// </summary>
        private string BuildFiltersAnalyticsString()
        {
            string output = "";

            var selectedFilterIndex = 1;

            foreach (var searchFilter in SelectedFilters)
            {
                var selectedOptions = searchFilter.FilterOptions.Where(a => a?.Selected?.ToLower() == "true").ToList();
                if (selectedOptions.Count > 0)
                {
                    output += $"{selectedFilterIndex}_{(searchFilter.DisplayName ?? "No Name")}:";

                    foreach (var option in selectedOptions)
                    {
                        output += $" {(option.Name ?? "No Name")}";
                    }

                    output += "|";
                    selectedFilterIndex++;
                }
            }

            return output;
        }

        /// <summary>
        /// Builds "Group: option, option, " for each group with selections, skipping the sort
        /// group, then appends the result count. For example, Colour (Red, Blue) and Size (8) with
        /// 42 results give "Colour: Red, Blue, Size: 8, Results: 42". No selections give "No
        /// Filters".
        /// </summary>
        private string BuildFiltersFirebaseAnalyticsString()
        {
            var output = string.Empty;
            var delimiter = ", ";
            var defaultFilter = "No Name";

            if (SelectedFilters != null)
            {
                foreach (var searchFilter in SelectedFilters)
                {
                    if (!string.Equals(searchFilter.Name, "isort", StringComparison.OrdinalIgnoreCase)) // remove sort filter from firebase analytics
                    {
                        var selectedOptions = searchFilter.FilterOptions.Where(a => a?.Selected?.ToLower() == "true").ToList();
                        if (selectedOptions.Count > 0)
                        {
                            output += $"{(searchFilter.DisplayName ?? defaultFilter)}: ";

                            foreach (var option in selectedOptions)
                            {
                                output += $"{(option.Name ?? defaultFilter)}{delimiter}";
                            }

                            // Removes the comma after the group's last option, then the next line
                            // adds one back to separate this group from the next group or from
                            // "Results".
                            output = output.Remove(output.Length - delimiter.Length, delimiter.Length);

                            output += delimiter;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(output))
            {
                output = output + "Results: " + this.TotalResults;
            }
            else
            {
                output = "No Filters";
            }

            return output;
        }

        /// <summary>
        /// Returns the lowercased name of the group at that position, or an empty string for an
        /// out-of-range position or a missing name.
        /// </summary>
        public string GetFilterName(int position)
        {
            string filterName = SearchFilters?.ElementAtOrDefault(position)?.Name?.ToLower() ?? string.Empty;
            return filterName;
        }

        /// <summary>
        /// A group counts as a stock filter when its first option's Value is exactly "sale", or
        /// when its name, ignoring case, is one of the five listed. A null group gives false.
        /// </summary>
        public static bool IsStockFilter(SearchFilter filter)
        {
            var option = filter?.FilterOptions?.FirstOrDefault();
            if (option != null && option.Value == "sale")
            {
                return true;
            }

            return filter?.Name?.ToLower() switch
            {
                "new in" => true,
                "in stock" => true,
                "back in stock" => true,
                "offer" => true,
                "sale" => true,
                _ => false,
            };
        }


        #endregion

        /// <summary>
        /// Pass valueExcludesPence when the picker supplies whole units; they are multiplied by 100
        /// to match the URL scale, e.g. 20 and 50 become 2000 and 5000. The analytics event records
        /// the range before clamping.
        /// </summary>
        public async Task PriceRangeChange(int fromValue, int toValue, bool valueExcludesPence = false)
        {
            if (valueExcludesPence)
            {
                fromValue = PriceFilterAddPence(fromValue);
                toValue = PriceFilterAddPence(toValue);
            }

            _analyticsService.SendEventToFirebase("filter", "filter_option_select", $"{fromValue} - {toValue}");

            if (fromValue < PriceFilterMinValue)
            {
                fromValue = PriceFilterMinValue;
            }
            if (toValue > PriceFilterMaxValue)
            {
                toValue = PriceFilterMaxValue;
            }

            // Any existing minprice/maxprice segment is removed first, so the URL holds at most
            // one price range.
            var newApiUrl = RemovePriceFilterFromUrl(currentApiUrl);

            // if within price filter range. Do not apply filters, then just refresh the results
            if (fromValue <= PriceFilterMinValue && toValue >= PriceFilterMaxValue)
            {
                if (newApiUrl != currentApiUrl)
                {
                    await FilterSelected(CleanFiltersPagingApiUrl(newApiUrl));
                }

                return;
            }

            // For example, a range of 2000 to 5000 adds "minprice-2000_maxprice-5000".
            var priceFilterText = $"minprice-{fromValue}_maxprice-{toValue}";
            
            // Keyword URLs carry filters in a query parameter. If the text after "&filters=" is
            // longer than the nine characters of that marker, an underscore separates the price
            // text from the earlier filters, e.g. "...&Filters=colour-red" becomes
            // "...&Filters=colour-red_minprice-2000_maxprice-5000". A URL with no filters
            // parameter gets "&Filters=" first.
            if (SearchType == SearchType.Keyword || SearchType == SearchType.ClearanceKeyword)
            {
                if (newApiUrl.ToLower().Contains("filters"))
                {
                    var filterString = newApiUrl.Substring(newApiUrl.IndexOf("&filters=",StringComparison.OrdinalIgnoreCase));
                    if(filterString.Length > 9)
                    {
                        newApiUrl = $"{newApiUrl.TrimEnd('_')}_";
                    }

                }
                else
                {
                    newApiUrl += "&Filters=";
                }

            }
            else
            {
                // Category URLs carry filters as the path segment after the category name.
                // "/category/shoes/red" splits into three segments and gets an underscore before
                // the price text, while any other segment count gets a slash, e.g.
                // "/category/shoes" becomes "/category/shoes/minprice-...". URLs without
                // "/category/" are appended to unchanged.
                if (newApiUrl.ToLower().Contains("/category/"))
                {
                    string[] categories = newApiUrl.Substring(newApiUrl.IndexOf("/category/", StringComparison.OrdinalIgnoreCase)).Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (categories.Length == 3)
                    {
                        if (categories[2].Length > 0)
                        {
                            newApiUrl = $"{newApiUrl.TrimEnd('_')}_";
                        }
                    }
                    else
                    {
                        newApiUrl += "/";
                    }
                }
            }

            newApiUrl += priceFilterText;

            // Records "price" once in the shared StoredFilters list.
            if (!SearchResultViewModel.StoredFilters.Contains("price")) 
                SearchResultViewModel.StoredFilters.Add("price");

            await FilterSelected(CleanFiltersPagingApiUrl(newApiUrl));
        }

        /// <summary>
        /// Removes every "minprice-N_maxprice-N" segment together with one following underscore,
        /// e.g. "cat/red_minprice-1000_maxprice-5000_size-8" becomes "cat/red_size-8".
        /// </summary>
        public string RemovePriceFilterFromUrl(string url)
        {
            var regexRemovePriceFilters = new Regex(@"(minprice-[0-9]+_maxprice-[0-9]+_?)");
            return regexRemovePriceFilters.Replace(url, "");
        }

        /// <summary>
        /// Same fallback order as ClearFiltersAsync, without its sale-event branch.
        /// </summary>
        public async Task ClearFilters()
        {
            if (SearchConfig?.ClearedFiltersPage?.ApiUrl != null)
            {
                await FilterSelected(CleanFiltersPagingApiUrl(SearchConfig.ClearedFiltersPage.ApiUrl));
            }
            else if (SearchConfig?.CurrentPage?.ApiUrl != null)
            {
                await FilterSelected(CleanFiltersPagingApiUrl(RemoveQueryStringByKey(SearchConfig.CurrentPage.ApiUrl, "Filters")));
            }
        }

        /// <summary>
        /// Rebuilds the query string without segments whose name matches the key exactly, with case
        /// counted. For example, ("a?x=1&amp;Filters=c&amp;y=2", "Filters") gives "a?x=1&amp;y=2",
        /// and removing the only segment also drops the "?". A URL without "?" is returned
        /// unchanged, and null gives an empty string.
        /// </summary>
        public static string RemoveQueryStringByKey(string url, string key)
        {
            if (url != null)
            {
                var firstQsIndex = url.IndexOf("?");

                if (firstQsIndex == -1)
                    return url;

                var returnString = url.Substring(0, firstQsIndex);
                var querySegments = url.Substring(firstQsIndex + 1).Split('&');
                var qsAdded = false;

                for (var i = 0; i < querySegments.Length; i++)
                {
                    if (querySegments[i].Split('=')[0] == key)
                        continue;

                    if (qsAdded == false)
                    {
                        returnString += "?";
                        qsAdded = true;
                    }
                    else
                        returnString += "&";

                    returnString += querySegments[i];
                }

                return returnString;
            }

            return string.Empty;
        }

        public static int PriceFilterShedPenceRoundUp(int value)
        {
            return PriceFilterShedPence(value);
        }

        public static int PriceFilterShedPenceRoundDown(int value)
        {
            return PriceFilterShedPence(value, true);
        }

        /// <summary>
        /// Converts a value in hundredths to whole units, e.g. 1250 gives 12 rounded down and 13
        /// rounded up. Floor and ceiling also handle negative values, e.g. -1250 rounds down to
        /// -13.
        /// </summary>
        public static int PriceFilterShedPence(int value, bool roundDown = false)
        {
            if (roundDown)
            {
                return (int)Math.Floor(value / 100.0);
            }
            else
            {
                return (int)Math.Ceiling(value / 100.0);
            }
        }

        /// <summary>
        /// Converts whole units to the hundredths scale used in price URLs, e.g. 12 becomes 1200.
        /// </summary>
        public int PriceFilterAddPence(int value)
        {
            return value * 100;
        }

        /// <summary>
        /// Both loops run from the end so that removals do not shift entries still to be visited.
        /// Names are compared to group Names with case counted. Because the SearchFilters getter
        /// never returns null, an empty filter list removes every non-empty entry.
        /// </summary>
        public void TidyExpandedArrays()
        {
            for (var i = ExpandedPanels.Count - 1; i >= 0; i--)
            {
                var name = ExpandedPanels.ElementAtOrDefault(i);

                if (!string.IsNullOrEmpty(name))
                {
                    if (!(SearchFilters?.Any(sf => sf.Name == name) == true))
                    {
                        ExpandedPanels.Remove(name);
                    }
                }
            }

            for (var i = ExpandedOptions.Count - 1; i >= 0; i--)
            {
                var name = ExpandedOptions.ElementAtOrDefault(i);

                if (!string.IsNullOrEmpty(name))
                {
                    if (!(SearchFilters?.Any(sf => sf.Name == name) == true))
                    {
                        ExpandedOptions.Remove(name);
                    }
                }
            }
        }
    }
}
