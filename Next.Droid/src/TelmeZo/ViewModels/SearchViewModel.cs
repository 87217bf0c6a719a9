/*
 * Drives a product listing screen: it turns navigation data into a catalogue or sale-event search
 * URL, fetches results through the catalogue service, and splits them into per-page
 * SearchPaginationModel entries. Those entries are pushed a batch at a time to a lazily created
 * product list view model. InitAsync makes the first GetResultsAsync call. Later pages come from
 * LoadMoreItems and GetResultsForPagingModel, while sorting, quick filters and sale-event sorting
 * reset LastRequestedPageIndex so GetResultsAsync fetches again. The search type is re-derived
 * from response URLs at several points, and it selects the fetch method, page size, title, image
 * bases and analytics fields. Around these flows it sends analytics and tracking events, handles
 * item selection and favourites, and caches the column layout per search type in the local blob
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Web;
using Akavache;
using BranchXamarinSDK;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Helpers;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Shared.Core;
using Task = System.Threading.Tasks.Task;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Search;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using Search = AlmeTix.Shared.Models.Search;
using SearchResponse = AlmeTix.Shared.Models.SearchResponse;
using Ioc = AlmeTix.Shared.Ioc;
using AlmeTix.Shared.ViewModels.Interfaces;
using IAdminService = AlmeTix.Shared.SaleEvent.Admin.IAdminService;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService;


namespace TelmeZo.ViewModels
{
    /// <summary>
    /// Registers itself as the host listener of ProductListViewModel in InitAsync, so that view
    /// model can call back into this one.
    /// </summary>
    public class SearchViewModel : BaseViewModel, IPlpHostListener
    {
        /// <summary>
        /// Dictionary keys written by GetNavData and read back by Init; each pair must use the same
        /// constant for a value to survive navigation.
        /// </summary>
        private static readonly string s_SearchTypeNavKey = "SearchTypeNavKey";
        private static readonly string s_ApiUrlNavKey = "ApiUrlNavKey";
        private static readonly string s_DepartmentNavKey = "DepartmentNavKey";
        private static readonly string s_UrlNavKey = "s_UrlNavKey";
        private static readonly string s_IsSuggestionNavKey = "IsSuggestionNavKey";
        private static readonly string s_FilterNavKey = "FilterNavKey";
        private static readonly string s_KeywordNavKey = "KeywordNavKey";
        private static readonly string s_CanonicalUrlNavKey = "CanonicalUrlNavKey";

        private Search _search;

        private SearchStatus _status;
        /// <summary>
        /// One entry per result page, created by SetupModels; the first entry whose loaded flag is
        /// false is the next page LoadMoreItems will request.
        /// </summary>
        private List<SearchPaginationModel> searchResults = new List<SearchPaginationModel>();
        private SourceContextType _source;
        private SearchSearchConfiguration searchConfig;
        private List<SearchFilter> searchFilters;
        /// <summary>
        /// Page and result counts parsed from the loaded search configuration in
        /// UpdateFromLoadedSearch; a value that fails to parse becomes 0.
        /// </summary>
        private int _totalPages;
        private int _totalResults;
        private string _searchTitle = "\u205F";
        /// <summary>
        /// Set from the chosen quick filter URL; GetCanonicalUrl prefers it over InitialUrl when
        /// the response carries no canonical URL.
        /// </summary>
        private string _currentCanonicalUrl = string.Empty;
        /// <summary>
        /// Set to the requested page index when a new result set starts, and incremented for each
        /// extra page loaded by GetResultsForPagingModel.
        /// </summary>
        private int _currentPageDepth;

        private FavouritesDataContext _favouritesViewModel;
        /// <summary>
        /// Blocks overlapping LoadMoreItems requests; UpdateProductListViewModel clears it in its
        /// finally block.
        /// </summary>
        private bool _isLoadingMoreItems;
        /// <summary>
        /// Defaults to a no-op so it can be invoked without a null check.
        /// </summary>
        public Action RemoveFromBackStack { get; set; } = () => { };
        private readonly IPlpViewModelFactory _plpViewModelFactory = ServiceProviderServiceExtensions.GetRequiredService<IPlpViewModelFactory>(Ioc.Default);
        /// <summary>
        /// Items already handed to the product list view model, so UpdateProductListViewModel sends
        /// only items from newly loaded pages.
        /// </summary>
        private IList<SearchItem> itemsAlreadyUpdated = new List<SearchItem>();

        /// <summary>
        /// True after a refine, sort or sale-event filter request; HasBrandedHeader hides the
        /// branded banner in these cases.
        /// </summary>
        private bool _isSortOrFilter => _source == SourceContextType.SearchRefine || _source == SourceContextType.Sorting || _source == SourceContextType.SaleEventFilter;
        public bool IsSuggestion { get; set; }
        private bool _isBrandedPlp;
        /// <summary>
        /// Case-insensitive match of CurrentApiUrl against a sofa collection path; when true, image
        /// base lookups switch to the sofa high-res URL.
        /// </summary>
        private bool _isCustomSofa => CurrentApiUrl?.Contains("sofa-collection", StringComparison.OrdinalIgnoreCase) ?? false;
        /// <summary>
        /// Set only after the first load in InitAsync finishes, so later InitAsync calls return at
        /// once.
        /// </summary>
        private bool _isInitialised = false;
        private IPlpViewModel _productListViewModel;
        /// <summary>
        /// Read only when ProductListViewModel is first created, so it must be set before that
        /// first access to take effect.
        /// </summary>
        bool _shouldShowColorChips = false;
        public SearchViewModel()
        {
            ScreenName = "PLP";
        }

        /// <summary>
        /// True only for a discounted item outside international mode; UpdateFromLoadedSearch uses
        /// it to turn sale or clearance types back into plain ones.
        /// </summary>
        public bool IsBrandedMarkdownItem(SearchItem item)
        {
            return item?.IsDiscount == true && !_internationalService.IsInternational;
        }

        public int TotalPages
        {
            get => _totalPages;
            set => _totalPages = value;
        }

        /// <summary>
        /// Title-cased search term from the loaded configuration, or empty before any configuration
        /// is loaded.
        /// </summary>
        public string HeaderSearchTerm
        {
            get
            {
                if (searchConfig == null)
                {
                    return string.Empty;
                }

                return (searchConfig.SearchTerm).ToTitleCase();
            }
        }

        /// <summary>
        /// Passes the total with a count form, a single form and a none form to the translation
        /// provider. Branded results use Products and others Items. A missing or empty total gives
        /// the translated No Items text.
        /// </summary>
        public string HeaderRecordCount
        {
            get
            {
                if (!string.IsNullOrEmpty(searchConfig?.TotalResults))
                {
                    return searchConfig?.IsBrandedResults == true ?
                        _translationProvider.Translate(searchConfig.TotalResults, "{0} Products", "1 Product", "No Products") :
                        _translationProvider.Translate(searchConfig.TotalResults, "{0} Items", "1 Item", "No Items");
                }

                return _translationProvider.Translate("No Items");
            }
        }

        /// <summary>
        /// Created on first access with the SearchType and colour chip flag current at that moment;
        /// later changes to either do not recreate it.
        /// </summary>
        public IPlpViewModel ProductListViewModel => _productListViewModel ?? (_productListViewModel = _plpViewModelFactory.Create(SearchType, _shouldShowColorChips));

        /// <summary>
        /// Bundles the navigation arguments under the static keys for Init to read back on the
        /// destination screen.
        /// </summary>
        public static IDictionary<string, string> GetNavData(SearchType searchType, string apiUrl = null, Department department = null, string url = null, bool? isSuggestion = null, string filter = null, string keyword = null, string canonicalUrl = null) =>
            PrepareNavData(new Dictionary<string, object> {
                    { s_SearchTypeNavKey, searchType },
                    { s_ApiUrlNavKey, apiUrl },
                    { s_DepartmentNavKey, department },
                    { s_UrlNavKey, url},
                    { s_IsSuggestionNavKey, isSuggestion},
                    { s_FilterNavKey, filter},
                    { s_KeywordNavKey, keyword},
                    { s_CanonicalUrlNavKey, canonicalUrl},
            });

        [Obsolete]
        public override void Init(IDictionary<string, string> navData)
        {
            // Base initialisation runs first; then each navigation value is copied to the matching
            // property that InitAsync reads.
            base.Init(navData);
            SearchType = GetNavValue<SearchType>(navData, s_SearchTypeNavKey);
            InitialApiUrl = GetNavValue<string>(navData, s_ApiUrlNavKey, false);
            InitialDepartment = GetNavValue<Department>(navData, s_DepartmentNavKey, false);
            InitialUrl = GetNavValue<string>(navData, s_UrlNavKey, false);
            IsSuggestion = GetNavValue<bool>(navData, s_IsSuggestionNavKey, false);
            InitialFilter = GetNavValue<string>(navData, s_FilterNavKey, false);
            InitialKeyword = GetNavValue<string>(navData, s_KeywordNavKey, false);
            CanonicalUrl = GetNavValue<string>(navData, s_CanonicalUrlNavKey, false);

        }

        public Action InitialLoadComplete { get; set; }

        /// <summary>
        /// Runs the first search for the screen, choosing the URL and source context by SearchType.
        /// It then marks the view model initialised and signals InitialLoadComplete.
        /// </summary>
        public override async Task InitAsync()
        {
            if (_isInitialised)
            {
                return;
            }

            // Missing values are logged as empty strings.
            var attributes = new Dictionary<string, string>
            {
                {"SearchType", SearchType.ToString()},
                {"InitialKeyword", InitialKeyword ?? string.Empty},
                {"InitialFilter", InitialFilter ?? string.Empty},
                {"InitialApiUrl", InitialApiUrl ?? string.Empty}
            };
            _loggingProvider.Value.TrackEvent("Plp.Init", attributes);

            // Must run before the first ProductListViewModel access below, because the colour chip
            // flag is only read when that view model is created.
            _shouldShowColorChips = ShouldShowHorizontalFilter(InitialApiUrl);

            ProductListViewModel.SetProductListHostListener(this);
            // Set to 24, the same number used in this class as the page size for srt offsets and
            // total page counts.
            ProductListViewModel.GetMoreProductsThreshold = 24;
            await ProductListViewModel.InitAsync();
            _monetateService.TrackPageView(MonetatePageType.Browse).FireAndForget();
            _analytics.TagEvent(BranchEventType.ViewItemList);

            // Keyword searches build the URL from InitialKeyword and InitialFilter, sale-event
            // keyword searches build it from a SearchQuery, and the other types use InitialApiUrl
            // as given.
            if (SearchType == SearchType.Keyword)
            {
                // A search picked from a suggestion skips the submit pixel event.
                if (!IsSuggestion)
                {
                    var localData = new PixelTrackData(PixelTrackType.Action, false, null, null)
                    {
                        EventType = "submit",
                        GroupType = "suggest",
                        SearchTerm = InitialKeyword ?? string.Empty
                    };
                    _analytics.PixelSearchTrack(localData);
                }

                // A keyword containing '&' is URL-encoded so it stays one query value instead of
                // starting a new parameter, e.g. 'red & blue' becomes 'red+%26+blue'; other
                // keywords pass unencoded.
                var encodedKeywordUrl = InitialKeyword?.Contains('&') ?? false
                    ? HttpUtility.UrlEncode(InitialKeyword)
                    : InitialKeyword;
                await GetResultsAsync(formatKeywordApiUrl(encodedKeywordUrl, InitialFilter), false,
                    searchType: SearchType, source: SourceContextType.MyAccount);
            }
            else if (SearchType == SearchType.SaleEventKeyword)
            {
                // The base URL falls back to a fixed sale address when the app config has none.
                // The built URL replaces InitialApiUrl, which later sale-event sorting reuses.
                var initSaleEventQuery = new SearchQuery(InitialKeyword);
                InitialApiUrl = initSaleEventQuery.CreateUrl(_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.shop.example/");
                await GetResultsAsync(InitialApiUrl, false,
                    searchType: SearchType, source: SourceContextType.MyAccount);
            }
            else if (SearchType == SearchType.SaleEventCategory)
            {
                await GetResultsAsync(InitialApiUrl, false,
                    searchType: SearchType, source: SourceContextType.Pdp);
            }
            else
            {
                await GetResultsAsync(InitialApiUrl, false,
                    searchType: SearchType, source: SourceContextType.Pdp);
            }

            // Marked only after the load completes; InitialLoadComplete then fires even when the
            // search produced no results.
            _isInitialised = true;

            InitialLoadComplete?.Invoke();
        }

        /// <summary>
        /// Loads the page at index section into its existing pagination entry, fetching from the
        /// entry's URL or from the current search's next-page URL.
        /// </summary>
        public async Task GetResultsForPagingModel(SearchPaginationModel paginationModel, int section, bool excludeFilters)
        {
            try
            {
                // Without a next page there is nothing to fetch. Only Status is re-announced, and
                // this early return skips the UpdateProductListViewModel call at the end.
                if (Search?.SearchConfig?.NextPage == null)
                {
                    Raise(nameof(Status));
                    return;
                }

                // ElementAtOrDefault gives null for an out-of-range section, which skips the
                // fetch.
                var model = searchResults?.ElementAtOrDefault(section);

                if (model != null && Search is { } searchOld)
                {
                    // Works from the current search's config; the entry is marked loading before
                    // the request.
                    searchConfig = searchOld.SearchConfig;

                    model.loaded = false;
                    model.loading = true;

                    // An entry without its own URL takes the next-page URL of the latest loaded
                    // search, so pages chain forward from the last response.
                    if (string.IsNullOrEmpty(model.apiURL))
                    {
                        model.apiURL = this.searchConfig.NextPage.ApiUrl;
                    }

                    CurrentApiUrl = model.apiURL;

                    var updatedApi = excludeFilters ?
                        AddExcludedDataElementsToUrl(model.apiURL, new[] { "filters", "suggestions" })
                        : model.apiURL;

                    // Paging URLs pass through FixSrtFilter, which moves an _srt part into its own
                    // path segment.
                    updatedApi = FixSrtFilter(updatedApi);

                    var searchTask = GetTaskFromSearchType(SearchType, updatedApi);
                    // Result is read only after checking the task completed without fault or
                    // cancellation, so a failed request leaves the entry marked loading and not
                    // loaded.
                    await searchTask.RunSafe();
                    if (searchTask.IsCompleted && !searchTask.IsFaulted && !searchTask.IsCanceled)
                    {
                        var newSearch = searchTask.Result?.Search;
                        if (newSearch != null)
                        {
                            // Items are kept only when the response has items and a config is
                            // loaded. Search is replaced so the next call chains from this page's
                            // NextPage.
                            if (newSearch.SearchResults?.Items != null && searchConfig != null)
                            {
                                Search = newSearch;
                                model.items = newSearch.SearchResults.Items;

                                // ConfigureAwait(false) lets the rest of this method, including
                                // the item and flag updates, continue off the original
                                // synchronization context.
                                await _monetateService.TrackProductsViewed(newSearch.SearchResults.Items.Select(x => x.ItemNumber).ToList()).ConfigureAwait(false);

                                // Stamps each item with the screen's search type, which SelectItem
                                // later reads to choose the navigation message.
                                foreach (var searchItem in model.items)
                                {
                                    searchItem.SearchType = SearchType;
                                }

                                model.loaded = true;
                                model.loading = false;

                                // Counts one more page viewed on top of the index set when the
                                // result set started.
                                _currentPageDepth++;

                                SendSearchItemListToFirebase(newSearch.SearchResults.Items,
                                    searchConfig.TotalResults);

                                SendEventToRealtimeIngressService(newSearch.SearchResults.Items);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            // Runs after both success and a swallowed failure, pushing newly loaded items and
            // releasing the load-more guard.
            UpdateProductListViewModel(Search);
        }

        /// <summary>
        /// Requests the first page entry not yet loaded. The flag blocks a second request until
        /// UpdateProductListViewModel resets it.
        /// </summary>
        public async Task LoadMoreItems()
        {
            if (_isLoadingMoreItems || !SearchResults.Any())
            {
                return;
            }

            _isLoadingMoreItems = true;

            // Entries fill in order, so the first unloaded one is the next page. When every entry
            // is loaded, FirstOrDefault gives null and IndexOf returns -1.
            var emptySearchView = SearchResults.FirstOrDefault(s => !s.loaded);
            var index = SearchResults.IndexOf(emptySearchView);

            if (index < 0)
            {
                return;
            }

            // Passes null for the model because the entry is looked up by index.
            await GetResultsForPagingModel(null, index, false);
        }

        public void TrackPageItems(List<SearchItem> items)
        {
            // A null list is tracked as an empty list rather than skipped.
            var itemNumbersForAnalytics = items is null ? new List<string>() : items.Select(x => x.ItemNumber).ToList();
            _monetateService.TrackProductsViewed(itemNumbersForAnalytics).FireAndForget();
        }

        public void ResetScroll(bool isAnimated)
        {
            ProductListViewModel.ResetScroll(isAnimated);
        }

        public void ScrollToPosition(int position)
        {
            ProductListViewModel.ScrollToPosition(position);
        }

        /// <summary>
        /// Chooses the catalogue call by the SearchType property and, as a side effect, sets two
        /// product list flags. A null URL returns a completed null response before those flags are
        /// touched.
        /// </summary>
        private Task<SearchResponse> GetTaskFromSearchType(SearchType type, string apiUrl)
        {
            if (apiUrl == null)
            {
                return Task.FromResult<SearchResponse>(null);
            }

            Task<SearchResponse> task = null;

            switch (SearchType)
            {
                case SearchType.Keyword:
                    task = _catalogueService.GetSearchResultsByKeyword(apiUrl);
                    break;
                case SearchType.Category:
                case SearchType.CMSCategory:
                    // Content-search URLs on category types are rewritten to the keyword search
                    // form, e.g. 'content/search?w=red' becomes 'search?keyword=red'.
                    if (apiUrl.Contains("content/search?w=", StringComparison.OrdinalIgnoreCase))
                    {
                        apiUrl = apiUrl.Replace("content/search?w=", "search?keyword=");
                    }
                    task = _catalogueService.GetSearchResultsByCategory(apiUrl);
                    break;
                case SearchType.ClearanceKeyword:
                    // The '*' wildcard in sale and clearance URLs is replaced by InitialKeyword
                    // when one exists, e.g. 'keyword=*' with 'red' becomes 'keyword=red'.
                    if (!string.IsNullOrEmpty(InitialKeyword))
                    {
                        apiUrl = apiUrl.Replace("*", InitialKeyword);
                    }
                    task = _catalogueService.GetClearanceSearchResultsByKeyword(apiUrl);
                    break;
                case SearchType.SaleKeyword:
                    if (!string.IsNullOrEmpty(InitialKeyword))
                    {
                        apiUrl = apiUrl.Replace("*", InitialKeyword);
                    }
                    task = _catalogueService.GetSaleSearchResultsByKeyword(apiUrl);
                    break;
                case SearchType.SaleEventCategory:
                case SearchType.SaleEventKeyword:
                    task = _catalogueService.GetSaleEventSearchResultsAsync(apiUrl);
                    break;
                case SearchType.PDP:
                case SearchType.RelatedItemSearch:
                // Other types route by URL shape: a '/category/' path goes to category search and
                // a case-sensitive 'search?Keyword=' to keyword search. Anything else leaves the
                // task null.
                default:
                    if (apiUrl.Contains("/category/"))
                    {
                        task = _catalogueService.GetSearchResultsByCategory(apiUrl);
                    }
                    else if (apiUrl.Contains("search?Keyword="))
                    {
                        task = _catalogueService.GetSearchResultsByKeyword(apiUrl);
                    }
                    break;
            }

            // && binds tighter than ||, so sale events always get embedded product info, while
            // sale and clearance keyword searches get it only when the SaleClearanceFullPdp
            // feature is off.
            ProductListViewModel.HasEmbeddedProductInfo = IsSaleEvent() || IsSaleClearance() &&
                !_featureService.IsFeatureActive("SaleClearanceFullPdp");

            // Checked against the URL after any rewrite above.
            ProductListViewModel.IsSofaUrl = apiUrl.Contains("department-homeware_category-sofas");

            return task;
        }

        /// <summary>
        /// Resets LastRequestedPageIndex to 0 so the page-index gate in GetResultsAsync lets the
        /// sorted URL load, even when it is for page 1 again.
        /// </summary>
        public async Task GetSortedResultsAsync(string apiURL)
        {
            LastRequestedPageIndex = 0;

            await GetResultsAsync(apiURL, false, source: SourceContextType.Sorting);
        }


        /// <summary>
        /// Starts a fresh result set. A request runs only when its page index (from the srt offset)
        /// is higher than LastRequestedPageIndex, so a repeat request for the same page just
        /// restores the status. Passing Undefined makes the search type come from the URL.
        /// </summary>
        public async Task GetResultsAsync(string apiUrl, bool excludeFilters = false,
            SearchType searchType = SearchType.Undefined, SourceContextType source = SourceContextType.IndirectMarketingReference,
             bool keywordOverride = false)
        {
            // Source is stored first so HasBrandedHeader sees it; products are cleared and Loading
            // is shown before any network work.
            _source = source;

            ProductListViewModel.ResetProducts();

            Status = SearchStatus.Loading;

            // Undefined means the type is derived from the URL, e.g. a URL containing 'keyword'
            // becomes a keyword type.
            SearchType = searchType == SearchType.Undefined
                ? DiscoverSearchTypeFromUrl(apiUrl)
                : searchType;

            CurrentApiUrl = apiUrl;

            // A null URL shows the empty state and stops before logging or fetching.
            if (apiUrl == null)
            {
                ShowNoResults();
                return;
            }

            // Excluding filters and suggestions appends an ExcludeDataElements parameter through
            // AddExcludedDataElementsToUrl.
            apiUrl = excludeFilters
                ? AddExcludedDataElementsToUrl(apiUrl, new[] { "filters", "suggestions" })
                : apiUrl;

            // The page index comes from the srt offset: 'srt-48' gives 3, and a URL with no offset
            // gives 1.
            var requestedPageIndex = GetPageNoFromApiUrl(apiUrl);

            var requestMetadata = new Dictionary<string, string>();
            requestMetadata["SearchType"] = SearchType.ToString();
            requestMetadata["CurrentApiUrl"] = CurrentApiUrl ?? string.Empty;
            requestMetadata["requestedPageIndex"] = requestedPageIndex.ToString();
            requestMetadata["keywordOverride"] = keywordOverride.ToString();

            _loggingProvider.Value.TrackEvent("Plp.GetResults", requestMetadata);

            // Only a page beyond the last one requested starts a fetch. GetPageNoFromApiUrl never
            // returns less than 1, so a reset to 0 guarantees the next call fetches.
            if (requestedPageIndex > LastRequestedPageIndex)
            {
                LastRequestedPageIndex = requestedPageIndex;

                _currentPageDepth = requestedPageIndex;

                // The Busy scope spans the whole fetch and is disposed when the block exits,
                // including on the early return below.
                using (new Busy(this))
                {
                    // We handle the call to upstream search results

                    var searchTask = GetResultsForSearchTypeAsync(apiUrl, searchType, keywordOverride);
                    await searchTask.RunSafe();

                    // A successful response may name a storefront instead of results; with the
                    // FreeTypeSearchStoreFront feature on, the screen switches to that storefront.
                    var searchFreeTextStoreFrontUrl = searchTask?.IsCompletedSuccessfully == true ? searchTask.Result?.FreeTypeSearchStoreFrontUrl : null;

                    if (searchFreeTextStoreFrontUrl != null && _featureService.IsFeatureActive("FreeTypeSearchStoreFront"))
                    {
                        ConfigureForCmsStoreFrontFromFreeTypeSearch(searchFreeTextStoreFrontUrl);
                    }

                    // Faulted or cancelled tasks yield null here. That falls to the no-results
                    // branch unless the type is SBC or a storefront was set.
                    var searchResponse = searchTask?.IsCompletedSuccessfully == true ? searchTask.Result : null;

                    if (searchResponse?.Search != null)
                    {
                        // A CanonicalUrl passed in through navigation wins; the computed one is
                        // still used to fetch the SEO heading.
                        var canonicalUrl = GetCanonicalUrl(searchResponse.SEO);

                        CanonicalUrl = string.IsNullOrEmpty(CanonicalUrl) ? canonicalUrl : CanonicalUrl;

                        var content = await _epmSearchService.GetSEOHeadingResponseAsync(canonicalUrl, null);
                        // The fetched heading replaces the footer title, except that the text
                        // 'products found' only fills a missing footer title.
                        if (!string.IsNullOrEmpty(content) && searchResponse.SEO != null)
                        {
                            if (searchResponse.SEO.FooterTitle == null || !content.Equals("products found", StringComparison.OrdinalIgnoreCase))
                            {
                                searchResponse.SEO.FooterTitle = content;
                            }
                        }

                        // A keyword search may be answered with a different kind of page. The type
                        // is re-derived from the response's current-page URL, and if it is no
                        // longer Keyword, that URL becomes CurrentApiUrl.
                        if (SearchType == SearchType.Keyword)
                        {
                            var currentPageUrl = searchResponse.Search.SearchConfig?.CurrentPage?.ApiUrl;
                            if (currentPageUrl != null)
                            {
                                SearchType = DiscoverSearchTypeFromUrl(currentPageUrl);

                                if (SearchType != SearchType.Keyword)
                                    CurrentApiUrl = currentPageUrl;

                                SendTranslatedSearchTermFirebaseEvent(currentPageUrl);
                            }
                        }

                        // Sets a first title now; UpdateFromLoadedSearch sets it again once the
                        // config and filters are loaded.
                        SetSearchTitle(searchResponse.SEO?.FooterTitle);

                        // Ad data is set only for GB and non-sale, non-clearance, non-sale-event
                        // searches, using the initial department code or an empty string.
                        if (ShouldShowOsaPlp())
                        {
                            ProductListViewModel.SetGoogleAdData(InitialDepartment?.DepartmentCode ?? "");
                        }

                        // A result set whose first item is tagged FreeTypeSearch opens that item
                        // directly. It returns without storing the search or sending the Facebook
                        // event.
                        if (searchResponse.Search.SearchResults?.Items?.FirstOrDefault()?.SearchType == SearchType.FreeTypeSearch)
                        {
                            DetectedOneSearchItem(searchResponse.Search.SearchResults?.Items?.FirstOrDefault());
                            return;
                        }
                        else
                        {
                            // The response's Search and SEO become current state before
                            // UpdateFromLoadedSearch reads them.
                            Search = searchResponse.Search ?? new Search();
                            SEO = searchResponse.SEO;

                            var searchData = Search;

                            if (searchData != null)
                            {
                                // PageIndex is compared as the string '1', so the banner and
                                // branded flag are only set for a first page.
                                if (searchData.SearchConfig?.PageIndex == "1")
                                {
                                    // Only set banner on initial load, or when we've reset the search with a new type
                                    _isBrandedPlp = searchData?.SearchConfig?.IsBrandedResults == true;
                                    // With the TestGlobalPromotion feature on, a fixed banner page
                                    // id replaces the one from the response.
                                    if (_featureService.IsFeatureActive("TestGlobalPromotion", null))
                                    {
                                        ProductListViewModel.UpdateCmsBanner("illamasqua-dd");
                                    }
                                    else
                                    {
                                        ProductListViewModel.UpdateCmsBanner(searchData?.SearchConfig?.CmsPageId);
                                    }                                  
                                }


                                // Re-derives the type from the current-page URL again, this time
                                // for every search type, before the loaded data is applied.
                                var currentPageUrl = searchResponse.Search.SearchConfig?.CurrentPage?.ApiUrl;
                                if (currentPageUrl != null)
                                {
                                    SearchType = DiscoverSearchTypeFromUrl(currentPageUrl);
                                }

                                // Update the data used to populate the screen
                                var searchResults = searchData.SearchResults.Items;
                                UpdateFromLoadedSearch(searchData);

                                // Page analytics default the total to '0' when the config lacks
                                // one.
                                SendSearchItemListToFirebase(searchResults, searchData.SearchConfig?.TotalResults ?? "0");
                                SendEventToRealtimeIngressService(searchResults);
                            }
                        }
                    }
                    else if (SearchType != SearchType.SBC && string.IsNullOrEmpty(StorefrontUrl))
                    {
                        // Reached when no Search came back, the type is not SBC and no storefront
                        // was configured.
                        ShowNoResults();
                    }
                }
            }
            else
            {
                // A repeat request for an already requested page fetches nothing. It only restores
                // the results status when results exist.
                if (_totalResults > 0)
                {
                    Status = SearchStatus.LoadedResults;
                }
            }

            // Runs for repeat requests too, but not after the free-type early return.
            if (_facebookService.IsInitialized)
            {
                SendFacebookSearchResultsEvent();
            }

        }

        /// <summary>
        /// Null or empty lists send nothing; missing item numbers are sent as empty strings.
        /// </summary>
        public void SendEventToRealtimeIngressService(List<SearchItem> items)
        {
            if (items is null || !items.Any())
            {
                return;
            }

            var itemIds = items.Select(item => item.ItemNumber ?? string.Empty).ToList();

            _realtimeIngressService.TrackEventAsync("view_items", itemIds).FireAndForget();
        }

        /// <summary>
        /// Builds the view-item-list metadata by search type. Keyword types add the title as the
        /// search term, category-like types add it as the list name, and sale types add a markdown
        /// type.
        /// </summary>
        private void SendSearchItemListToFirebase(List<SearchItem> items, string totalResults )
        {
            var firebaseMetaData = new Dictionary<object, object>
            {
                { "search_results_count", totalResults ?? "0" }
            };

            switch (SearchType)
            {
                case SearchType.Keyword:
                    firebaseMetaData.Add(_firebaseStrings.SearchTerm,
                        _searchTitle ?? string.Empty);
                    firebaseMetaData.Add(_firebaseStrings.ListName,
                        _searchTitle ?? string.Empty);
                    break;
                case SearchType.ClearanceKeyword:
                    firebaseMetaData.Add("clearance_search",
                        "true");
                    firebaseMetaData.Add(_firebaseStrings.SearchTerm,
                        _searchTitle ?? string.Empty);
                    firebaseMetaData.Add(_firebaseStrings.MarkdownType, MarkdownType.Clearance);
                    // Marks every item as clearance before the items are sent with the event.
                    UpdateClearanceStatusForFirebaseSearchItems(items);
                    break;
                case SearchType.SaleKeyword:
                    firebaseMetaData.Add("sale_search",
                        "true");
                    firebaseMetaData.Add(_firebaseStrings.SearchTerm,
                        _searchTitle ?? string.Empty);
                    firebaseMetaData.Add(_firebaseStrings.MarkdownType, MarkdownType.Sale);
                    break;
                case SearchType.SaleEventKeyword:
                    firebaseMetaData.Add("item_sale_event", _adminService.CurrentSaleEvent?.AnalyticsName ?? "");
                    firebaseMetaData.Add(_firebaseStrings.SearchTerm,
                        _searchTitle ?? string.Empty);
                    firebaseMetaData.Add(_firebaseStrings.MarkdownType, MarkdownType.Sale);
                    break;
                case SearchType.SaleEventCategory:
                    firebaseMetaData.Add("item_sale_event", _adminService.CurrentSaleEvent?.AnalyticsName ?? "");
                    firebaseMetaData.Add(_firebaseStrings.ListName,
                        _searchTitle ?? string.Empty);
                    firebaseMetaData.Add(_firebaseStrings.MarkdownType, MarkdownType.Sale);
                    break;
                default:
                    firebaseMetaData.Add(_firebaseStrings.ListName,
                        _searchTitle ?? string.Empty);
                    firebaseMetaData.Add(_firebaseStrings.MarkdownType, MarkdownType.None);
                    break;
            }

            // A manual audience segment of 'Z' in any case is reported as 'unclassified'; no
            // segment means no field is added.
            var segment = _clientSession.AppCookies?.GetManualAudienceSegmentKeyValue("PS1");

            if (segment != null)
            {
                segment = !string.Equals(segment, "Z", StringComparison.OrdinalIgnoreCase) ?
                  segment : "unclassified";

                firebaseMetaData.Add("segmented_ranking", segment);
            }

            var isSeasonsDepartment = InitialDepartment?.DepartmentCode?.Equals("ss", StringComparison.OrdinalIgnoreCase);

            if (isSeasonsDepartment == true)
            {
                firebaseMetaData.Add("client", "seasons");

            }

            // An image aspect ratio of exactly 0.75 is reported as '3:4', and any other value as
            // '2:3'.
            firebaseMetaData.Add("image_ratio", _valueProvider.ImageAspectRatio == 0.75 ? "3:4" : "2:3");


            _analytics.SendEventToFirebase(_firebaseStrings.ViewItemList, "PLP Items", items, firebaseMetaData);
        }

        /// <summary>
        /// True only for GB when the type is not sale, clearance or sale event.
        /// </summary>
        private bool ShouldShowOsaPlp()
        {
            return !SearchType.IsSaleClearance()
                   && !SearchType.IsSaleEvent()
                   && SearchType != SearchType.SaleKeyword
                   && _clientSession.Country.CountryCode.Equals("gb", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Changes the items in place, so the flag stays set on them after the event is sent.
        /// </summary>
        private static void UpdateClearanceStatusForFirebaseSearchItems(List<SearchItem> searchItems)
        {
            searchItems.ForEach(item => { item.IsClearance = true; });
        }

        /// <summary>
        /// With keywordOverride the URL is ignored and InitialKeyword is searched: SaleKeyword goes
        /// to sale search, and every other type goes to clearance search.
        /// </summary>
        private Task<SearchResponse> GetResultsForSearchTypeAsync(string apiUrl, SearchType searchType, bool keywordOverride)
        {
            if (keywordOverride)
            {
                if (SearchType == SearchType.SaleKeyword)
                {
                    return _catalogueService.GetSaleSearchResultsByKeyword(InitialKeyword, string.Empty);
                }
                return _catalogueService.GetClearanceSearchResultsByKeyword(InitialKeyword, string.Empty);
            }
            return GetTaskFromSearchType(searchType, apiUrl);
        }

        /// <summary>
        /// Replacing the list raises SearchResults, unlike Clear. The failure is logged against
        /// InitialApiUrl rather than the URL that was requested.
        /// </summary>
        public void ShowNoResults()
        {
            SearchResults = new List<SearchPaginationModel>();
            Status = SearchStatus.LoadedNoResults;

            LogSearchFailure(InitialApiUrl);
        }

        /// <summary>
        /// Pill type is 'visual' only when the filter has an image and images are shown.
        /// </summary>
        public void SendSearchBannerFirebaseEvent(string filterName, bool hasQuickfilterImage, bool shouldShowQuickFilterImage)
        {
            var searchDataMetaData = new Dictionary<object, object>
            {
                { "search_pill_name", filterName }
            };

            if (hasQuickfilterImage && shouldShowQuickFilterImage)
            {
                searchDataMetaData.Add("search_pill_type", "visual");
            }
            else
            {
                searchDataMetaData.Add("search_pill_type", "text");
            }

            _analytics.SendEventToFirebase(_firebaseStrings.Search, searchDataMetaData);
        }


        /// <summary>
        /// Title precedence: an SBC first item, the keyword term, sale-event branding, Clearance,
        /// Sale, the SEO title passed in, selected filter names, InitialKeyword, the header term,
        /// the department name, then the first item's brand.
        /// </summary>
        private void SetSearchTitle(string title)
        {
            var searchTitle = string.Empty;

            if (SearchResults?.ElementAtOrDefault(0)?.items?.ElementAtOrDefault(0)?.SearchType == SearchType.SBC)
            {
                searchTitle = "Sofas";
            }
            else if (SearchType.IsKeyword())
            {
                // Prefers the free-text term, then InitialKeyword, then the header term. '%20'
                // becomes a space before title-casing, and a leading '/' is trimmed afterwards.
                searchTitle = _stringFormatProvider.ToTitleCase((searchConfig?.FreeTextSearchTerm ?? InitialKeyword ?? HeaderSearchTerm ?? string.Empty).Replace("%20", " "));
                searchTitle = searchTitle.TrimStart('/');
            }
            else if (SearchType.IsSaleEvent())
            {
                searchTitle = _adminService.SaleEventBrandingName;
            }
            else if (SearchType.IsClearance())
            {
                searchTitle = "Clearance";
            }
            else if (SearchType.IsSale())
            {
                searchTitle = "Sale";
            }
            else if (!string.IsNullOrWhiteSpace(title))
            {
                searchTitle = title;
            }
            else if (SearchFilters?.Any(sf =>
              sf?.FilterOptions.Any(fo => fo.Selected == "true")
              == true) == true)
            {
                // Get title from selected filters
                var composedTitle = "Products Available";
                // Walks _search.SearchFilter and joins the names of selected options with trailing
                // spaces, e.g. selected 'Red' and 'Wool' give 'Red Wool '. 'Products Available' is
                // kept only if none are found.
                for (var i = 0; i < (_search?.SearchFilter?.Count ?? 0); i++)
                {
                    for (var j = 0; j < _search.SearchFilter[i].FilterOptions.Count; j++)
                    {
                        var filterOption = _search.SearchFilter[i].FilterOptions[j];
                        if (filterOption.Selected == "true")
                        {
                            if (composedTitle == "Products Available")
                            {
                                composedTitle = string.Empty;
                            }

                            composedTitle += $"{filterOption.Name} ";
                        }
                    }
                }

                searchTitle = composedTitle;
            }
            else if (!string.IsNullOrWhiteSpace(InitialKeyword))
            {
                searchTitle = InitialKeyword;
            }
            else if (!string.IsNullOrWhiteSpace(HeaderSearchTerm))
            {
                searchTitle = HeaderSearchTerm;
            }
            else if (!string.IsNullOrWhiteSpace(InitialDepartment?.Name))
            {
                searchTitle = InitialDepartment.Name;
            }
            else
            {
                // Last resort is the first item's brand, or 'Products Available' when there is
                // none.
                searchTitle = _search?.SearchResults?.Items?.FirstOrDefault()?.Brand ?? "Products Available";
            }

            // A title made only of '*' characters, such as '*' or '**', shows the translated 'Shop
            // All'.
            if (searchTitle.Contains("*") && searchTitle.Distinct().Count() == 1)
            {
                SearchTitle = _translationProvider.Translate("Shop All");
            }
            else
            {
                SearchTitle = searchTitle;
            }
        }

        /// <summary>
        /// The parameter named Search hides the Search property, so every 'Search.' in this method
        /// reads the argument.
        /// </summary>
        public void UpdateFromLoadedSearch(Search Search)
        {
            if (Search.SearchConfig != null)
            {
                // Sets the config property, which raises a change, and then changes the same
                // object, including its SearchType below.
                SearchConfig = Search.SearchConfig;

                // With a next page present, the type is re-derived from the current page URL;
                // sale-event category searches keep their type.
                if (!string.IsNullOrEmpty(SearchConfig.NextPage?.Url) && SearchType != SearchType.SaleEventCategory)
                {
                    SearchType = DiscoverSearchTypeFromUrl(SearchConfig.CurrentPage?.Url ?? string.Empty);
                }

                var discountedItem = Search?.SearchResults?.Items?.FirstOrDefault(x => x.IsDiscount);

                // A domestic discounted item turns sale or clearance category and keyword types
                // back into plain Category and Keyword.
                if (IsBrandedMarkdownItem(discountedItem))
                {
                    if (SearchType.IsSaleClearance() && SearchType.IsCategory())
                    {
                        SearchType = SearchType.Category;
                    }
                    else if (SearchType.IsSaleClearance() && SearchType.IsKeyword())
                    {
                        SearchType = SearchType.Keyword;
                    }
                }

                SearchConfig.SearchType = SearchType;

                // A missing or non-numeric total parses to 0 and leads to the no-results status
                // below.
                int.TryParse(Search.SearchConfig.TotalResults, out _totalResults);

                // Without a page total, the count is computed at 24 per page, or 25 for sale and
                // clearance, e.g. 50 results give 3 pages. A page total that fails to parse gives
                // 0 pages.
                if (Search.SearchConfig.PageTotal == null && _totalResults > 0)
                {
                    TotalPages = GetTotalPages(this, _totalResults, SearchType.IsSaleClearance() ? 25 : 24);
                }
                else
                {
                    int.TryParse(Search.SearchConfig.PageTotal, out _totalPages);
                }

                if (_totalResults > 0)
                {
                    Status = SearchStatus.LoadedResults;
                }
                else
                {
                    Status = SearchStatus.LoadedNoResults;
                    LogSearchFailure(InitialApiUrl);
                }

                // A keyword search with exactly one result, whose keyword looks like an item code,
                // opens that item directly; clearance and sale searches never do.
                if (_totalResults == 1 && SearchType.IsKeyword() && !SearchType.IsClearance() && !SearchType.IsSale()
                    && !string.IsNullOrWhiteSpace(InitialKeyword) && InitialKeyword.IsAlmostValidItemCodeFormat())
                {
                    DetectedOneSearchItem(null);
                }
            }

            // Filters are replaced only when the response includes them, so a response without
            // filters keeps the previous list.
            if (Search.SearchFilter != null)
            {
                SearchFilters = Search.SearchFilter;
            }

            // A missing config counts as SBC here, which skips trimming and type stamping in
            // SetupModels.
            var loadedSearchType = Search?.SearchConfig?.SearchType ?? SearchType.SBC;

            if (Search.SearchResults != null)
            {
                SetupModels(Search, loadedSearchType);
                // A total of 0 read above keeps its no results status.
                if (Status != SearchStatus.LoadedNoResults)
                {
                    Status = SearchStatus.LoadedResults;
                }
                Raise(nameof(SearchResults));
            }

            // Title is recomputed now that config and filters are current, then new items are
            // pushed to the product list.
            SetSearchTitle(SEO?.FooterTitle);
            UpdateProductListViewModel(Search);

            // Quick filters lacking a title or a URL are dropped before the list is handed to the
            // product list.
            if (_featureService.IsFeatureActive("SearchBanners", null) && _valueProvider.ShowConfigurableQuickFilters)
            {
                if (Search.SearchResults.BannerContent?.QuickFilters?.Count > 0)
                {
                    Search.SearchResults.BannerContent.QuickFilters.RemoveAll(f =>
                        string.IsNullOrWhiteSpace(f?.Title) || string.IsNullOrWhiteSpace(f?.FilterUrl));
                }

                ProductListViewModel.UpdateQuickFilters(Search.SearchResults.BannerContent?.QuickFilters ?? new List<QuickFilter>());
            }

            // For sale events the selectable filters are stripped from InitialApiUrl, so
            // GetSaleEventSortedResultsAsync can rebuild the query from the base URL plus the
            // active filters.
            if (IsSaleEvent())
            {
                InitialApiUrl = SearchFilterHelper.RemoveSelectableFiltersFromUrl(InitialApiUrl, SearchFilters);
            }
        }

        /// <summary>
        /// Uses the SEO canonical URL when present. Otherwise it takes the quick-filter URL or
        /// InitialUrl with '__' turned into '/', e.g. 'shop__men' becomes 'shop/men'.
        /// </summary>
        private string GetCanonicalUrl(SEO seo)
        {
            if (!string.IsNullOrEmpty(seo?.Canonical))
            {
                return seo.Canonical;
            }

            var url = string.IsNullOrEmpty(_currentCanonicalUrl) ? InitialUrl : _currentCanonicalUrl;
            return url?.Replace("__", "/");
        }

        public string SearchTitle
        {
            get => _searchTitle;
            set => RaiseAndUpdate(ref _searchTitle, value);

        }

        public SearchStatus Status
        {
            get => _status;
            set => RaiseAndUpdate(ref _status, value);
        }

        public Search Search
        {
            get => _search;
            set => RaiseAndUpdate(ref _search, value);
        }

        public SearchSearchConfiguration SearchConfig
        {
            get => searchConfig;
            set => RaiseAndUpdate(ref searchConfig, value);
        }

        /// <summary>
        /// Set from each response in GetResultsAsync and read by SetSearchTitle.
        /// </summary>
        private SEO SEO { get; set; }

        public List<SearchFilter> SearchFilters
        {
            get => searchFilters;
            set => RaiseAndUpdate(ref searchFilters, value);
        }

        public List<SearchPaginationModel> SearchResults
        {
            get => searchResults;
            set => RaiseAndUpdate(ref searchResults, value);
        }

        /// <summary>
        /// Plain auto-property: changing it raises no notification, unlike Status and Search.
        /// </summary>
        public SearchType SearchType { get; set; }

        public string InitialApiUrl { get; set; }

        public string CanonicalUrl { get; set; }

        public string InitialUrl { get; set; }

        public string InitialKeyword { get; set; }

        public string InitialFilter { get; set; }

        public Department InitialDepartment { get; set; }

        public string CurrentApiUrl { get; set; }

        public string StorefrontUrl { get; set; }

        public string SortValue { get; set; }

        /// <summary>
        /// Highest page index requested since the last reset; GetResultsAsync compares each new
        /// request with it.
        /// </summary>
        public int LastRequestedPageIndex { get; set; }

        /// <summary>
        /// Set by LoadColumnLayout and saved by SaveColumnLayout.
        /// </summary>
        public SearchResultsColumnLayout ColumnLayout { get; set; }

        public int? CurrentSortByIdx { get; set; }

        /// <summary>
        /// Null until a config with sort options is loaded.
        /// </summary>
        public string[] SortByChoiceArray => SearchConfig?.SearchResultsSortBy?.Select(x => x.DisplayName).ToArray();

        public float currentContentOffset { get; set; }

        /// <summary>
        /// Services are resolved from the shared container when the instance is created; a missing
        /// registration makes construction throw.
        /// </summary>
        private readonly IClientSession _clientSession = ServiceProviderServiceExtensions.GetRequiredService<IClientSession>(Ioc.Default);
        private readonly IStringFormatProvider _stringFormatProvider = ServiceProviderServiceExtensions.GetRequiredService<IStringFormatProvider>(Ioc.Default);
        private readonly ITranslationProvider _translationProvider = ServiceProviderServiceExtensions.GetRequiredService<ITranslationProvider>(Ioc.Default);
        private readonly IInternationalService _internationalService = ServiceProviderServiceExtensions.GetRequiredService<IInternationalService>(Ioc.Default);
        private readonly IAnalyticsService _analytics = ServiceProviderServiceExtensions.GetRequiredService<IAnalyticsService>(Ioc.Default);
        private readonly IFirebaseStrings _firebaseStrings = ServiceProviderServiceExtensions.GetRequiredService<IFirebaseStrings>(Ioc.Default);
        private readonly IMonetateService _monetateService = ServiceProviderServiceExtensions.GetRequiredService<IMonetateService>(Ioc.Default);
        private readonly IPriceFormatProvider _priceFormatProvider = ServiceProviderServiceExtensions.GetRequiredService<IPriceFormatProvider>(Ioc.Default);
        private readonly ICatalogueService _catalogueService = ServiceProviderServiceExtensions.GetRequiredService<ICatalogueService>(Ioc.Default);
        private readonly IEpmSearchService _epmSearchService = ServiceProviderServiceExtensions.GetRequiredService<IEpmSearchService>(Ioc.Default);
        /// <summary>
        /// Resolved lazily, so the logging provider itself is only created on first use.
        /// </summary>
        private readonly Lazy<ILoggingProvider> _loggingProvider = ServiceProviderServiceExtensions.GetRequiredService<Lazy<ILoggingProvider>>(Ioc.Default);
        private readonly IAppValueProvider _valueProvider = ServiceProviderServiceExtensions.GetRequiredService<IAppValueProvider>(Ioc.Default);
        private readonly IFeatureService _featureService = ServiceProviderServiceExtensions.GetRequiredService<IFeatureService>(Ioc.Default);
        private readonly IFacebookService _facebookService = ServiceProviderServiceExtensions.GetRequiredService<IFacebookService>(Ioc.Default);
        private readonly ICmsUrlProvider _cmsUrlProvider = ServiceProviderServiceExtensions.GetRequiredService<ICmsUrlProvider>(Ioc.Default);
        private readonly ITinyMessengerHub _messengerHub = ServiceProviderServiceExtensions.GetRequiredService<ITinyMessengerHub>(Ioc.Default);
        private readonly IConnectivityHelper _connectivity = ServiceProviderServiceExtensions.GetRequiredService<IConnectivityHelper>(Ioc.Default);
        private readonly INavigationUrlParserService _navigationUrlParserService = ServiceProviderServiceExtensions.GetRequiredService<INavigationUrlParserService>(Ioc.Default);
        private readonly IAdminService _adminService = ServiceProviderServiceExtensions.GetRequiredService<IAdminService>(Ioc.Default);
        private readonly IRealtimeIngressService _realtimeIngressService = ServiceProviderServiceExtensions.GetRequiredService<IRealtimeIngressService>(Ioc.Default);
        /// <summary>
        /// Sort keys for the price methods; the price provider does the parsing.
        /// </summary>
        private decimal GetCurrentItemOptionsPrice(ItemInfoOption x) => _priceFormatProvider.ParsePrice(x.Price);

        private decimal GetOriginalItemOptionsPrice(ItemInfoOption x) => _priceFormatProvider.ParsePrice(x.OriginalPrice);

        /// <summary>
        /// Used both as the price range separator and to join excluded data element names.
        /// </summary>
        private string HyphenCharacter = "-";


        /// <summary>
        /// Options are sorted by parsed price descending, so lowestItemPrice actually holds the
        /// highest price and highestItemPrice the lowest.
        /// </summary>
        public string GetCurrentPrice(SearchItem item)
        {
            // Get the largest and lowest item price from the collection of sizes
            var priceOptions = item?.ItemOptions?.OrderByDescending(GetCurrentItemOptionsPrice);
            var lowestItemPrice = priceOptions?.First();
            var highestItemPrice = priceOptions?.Last();

            // Returns null when the item has no options, and one formatted price when both ends
            // are equal. Otherwise options at 10 and 15 give the 10 price, the separator, then the
            // currency symbol and the 15 price.
            return lowestItemPrice switch
            {
                // Return unavailable if we don't have prices
                null or _ when (highestItemPrice == null) => null,
                _ when lowestItemPrice.Price.Equals(highestItemPrice.Price) => _priceFormatProvider.FormattedPrice(lowestItemPrice.Price, false),

                // Otherwise, return a price range
                _ => $@"{_priceFormatProvider.FormattedPrice(highestItemPrice.Price, false)} {HyphenCharacter} {_clientSession.ContentConfig.Currency.Symbol}{_priceFormatProvider.FormattedPrice(lowestItemPrice.Price, false)}",
            };
        }

        /// <summary>
        /// Works like GetCurrentPrice but is ordered and compared on OriginalPrice.
        /// </summary>
        public string GetOriginalPrice(SearchItem item)
        {
            // Get the largest and lowest item price from the collection of sizes
            var priceOptions = item?.ItemOptions?.OrderByDescending(GetOriginalItemOptionsPrice);
            var lowestItemPrice = priceOptions?.First();
            var highestItemPrice = priceOptions?.Last();

            return lowestItemPrice switch
            {
                // Return unavailable if we don't have prices
                null or _ when (highestItemPrice == null) => null,
                _ when lowestItemPrice.OriginalPrice.Equals(highestItemPrice.OriginalPrice) => _priceFormatProvider.FormattedPrice(lowestItemPrice.OriginalPrice, false),

                // Otherwise, return a price range
                _ => $@"{_priceFormatProvider.FormattedPrice(highestItemPrice.OriginalPrice, false)} {HyphenCharacter} {_clientSession.ContentConfig.Currency.Symbol}{_priceFormatProvider.FormattedPrice(lowestItemPrice.OriginalPrice, false)}",
            };
        }

        public void UpdateBrandedHeaderHeight(int brandedHeaderHeight)
        {
            ProductListViewModel.UpdateBrandedHeaderHeight(brandedHeaderHeight);
        }

        /// <summary>
        /// Collects items from every loaded page, drops those already sent, picks image bases, then
        /// sends only the new items; the finally block clears the load-more guard on every exit.
        /// </summary>
        private void UpdateProductListViewModel(Search search)
        {
            try
            {
                // Type is read from the current search config and defaults to SBC, for which
                // nothing is sent.
                var searchType = Search?.SearchConfig?.SearchType ?? SearchType.SBC;

                var items = SearchResults?.Where(s => s.loaded).SelectMany(s => s.items);

                // Except compares by SearchItem's equality and also removes duplicates.
                var itemsToUpdate = items?.Except(itemsAlreadyUpdated).ToList();

                if (searchType == SearchType.SBC)
                {
                    return;
                }

                // When there is nothing new, the product list is still notified with a null list
                // and a count of 0.
                if (itemsToUpdate == null || !itemsToUpdate.Any())
                {
                    ProductListViewModel.UpdateProductsAsync((IList<SearchItem>)null, 0).FireAndForget();
                    return;
                }

                // Set the image urls for the flyout and plp
                string queryParam;
                string imageUrl;
                // Image manager URLs apply only with the feature on and all three settings
                // present. The high-res suffix is chosen on LTE, and sale or clearance searches
                // also use the image manager base for the flyout.
                if (_featureService.IsFeatureActive("imagemanager")
                    && !string.IsNullOrEmpty(_valueProvider.IMSearchBaseUrl)
                    && !string.IsNullOrEmpty(_valueProvider.IMSearchHiResSuffix)
                    && !string.IsNullOrEmpty(_valueProvider.IMSearchLowResSuffix))
                {
                    queryParam = $"?{_valueProvider.IMSearchLowResSuffix}";
                    string flyoutImageUrl = SearchAltBaseImageUrl;
                    if (_connectivity.CheckLTEStatus())
                    {
                        queryParam = $"?{_valueProvider.IMSearchHiResSuffix}";
                    }

                    if (IsSaleClearance())
                    {
                        flyoutImageUrl = _valueProvider.IMSearchBaseUrl;
                    }

                    ProductListViewModel.SetImageUrls(flyoutImageUrl, (_valueProvider.IMSearchBaseUrl), SwatchImageBaseUrl, queryParam);
                }
                else if (IsSaleClearance())
                {
                    // Without image manager, sale and clearance searches use the standard search
                    // base for both images and add no query.
                    ProductListViewModel.SetImageUrls(SearchImageBaseUrl, SearchImageBaseUrl, SwatchImageBaseUrl, "");
                }
                else
                {
                    // High-res PLP images need both the setting and an LTE connection.
                    imageUrl = SearchImageBaseUrl;
                    if (_valueProvider.UseHighResImageryOnPLP && _connectivity.CheckLTEStatus())
                    {
                        imageUrl = SearchImageHighResBaseUrl;
                    }
                    ProductListViewModel.SetImageUrls(SearchAltBaseImageUrl, imageUrl, SwatchImageBaseUrl, "");
                }

                ProductListViewModel.UpdateBrandedState(HasBrandedHeader, SearchTitle, HeaderRecordCount);
                ProductListViewModel.UpdateUspBannerVisibility(itemsToUpdate);
                ProductListViewModel.UpdateProductsAsync(itemsToUpdate, SearchResults.Count).FireAndForget();

                // Records all loaded items, not just the new ones, so the next call sends only
                // pages loaded after this one.
                itemsAlreadyUpdated = items.ToList();
            }
            finally
            {
                _isLoadingMoreItems = false;
            }
        }

        /// <summary>
        /// Needs a branded first page, a non-empty generic banner and a request that was not a sort
        /// or filter.
        /// </summary>
        public bool HasBrandedHeader => _isBrandedPlp && Search?.SearchResults?.BannerContent?.BrandedResultsBanner?.GenericBanner?.Any() == true && _isSortOrFilter == false;

        /// <summary>
        /// Rounds up, e.g. 49 results at 24 per page give 3 pages and 48 give 2.
        /// </summary>
        private static int GetTotalPages(SearchViewModel instance, int totalSearchResults, int searchResultsPerPage)
        {
            return (int)Math.Ceiling((decimal)totalSearchResults / searchResultsPerPage);
        }

        /// <summary>
        /// Falls back to the current search's first item, and does nothing when there is none. The
        /// item opens as an automatic redirect.
        /// </summary>
        private void DetectedOneSearchItem(SearchItem targetSearchItem)
        {
            var searchItem = targetSearchItem ?? Search?.SearchResults?.Items?.FirstOrDefault();
            if (searchItem != null)
            {
                SelectItem(searchItem, 0, true);
            }
        }

        /// <summary>
        /// Creates at least one page entry (Sofa forces 1), even when _totalPages is 0, because
        /// First() throws on an empty list.
        /// </summary>
        private void SetupModels(Search data, SearchType searchType)
        {
            // Reuses the existing list instance so holders of it see the new entries; the caller
            // raises SearchResults afterwards.
            if (searchResults != null)
            {
                searchResults.Clear();
            }
            else
            {
                searchResults = new List<SearchPaginationModel>();
            }

            // SBC results are always one page.
            if (searchType == SearchType.SBC)
            {
                _totalPages = 1;
            }

            for (var i = 0; i < Math.Max(_totalPages, 1); i++)
            {
                searchResults.Add(new SearchPaginationModel());
            }
            
            var searchPaginationModel = searchResults.First();

            if (searchType != SearchType.SBC)
            {
                // Removes only the element at index 24, so a 25-item page is cut to 24.
                if (data.SearchResults.Items.Count > 24)
                {
                    data.SearchResults.Items.RemoveAt(24);
                }

                // Update Search State with new Search Type
                data.SearchResults.Items.ForEach(i => i.SearchType = SearchType);
            }

            // The first entry holds the first page's items and is marked loaded; the others wait
            // for GetResultsForPagingModel.
            searchPaginationModel.items = data.SearchResults.Items;
            
            // track page items impression
            TrackPageItems(searchPaginationModel.items);
            
            searchPaginationModel.loaded = true;
            searchPaginationModel.loading = false;
        }

        /// <summary>
        /// Resets state for a fresh search, including LastRequestedPageIndex, so the next
        /// GetResultsAsync fetches. The results list is cleared in place without a change
        /// notification.
        /// </summary>
        public void ClearResults()
        {
            Search = null;
            _totalPages = 0;
            SearchConfig = null;
            SearchFilters = null;
            SearchResults.Clear();
            CurrentSortByIdx = null;
            LastRequestedPageIndex = 0;
        }

        public string GetCurrentSortByTitle()
        {
            // Matches a Selected value of 'true' in any case; returns null when none is selected.
            return SearchConfig?.SearchResultsSortBy?.FirstOrDefault(x => x.Selected != null && x.Selected.ToLower().Equals("true"))?.DisplayName;
        }

        public string GetSearchImageBaseUrl(bool IsSBC = false)
        {
            // SBC items and custom sofa URLs use the sofa high-res base.
            if (IsSBC || _isCustomSofa)
            {
                return _valueProvider.SearchSofasHiResBaseImageUrl;
            }
            return SearchImageBaseUrl;
        }

        public string GetSwatchImageBaseUrl()
        {
            if (_isCustomSofa)
            {
                return _valueProvider.SearchSofasHiResBaseImageUrl;
            }
            return SwatchImageBaseUrl;
        }

        public string SearchAltBaseImageUrl => _valueProvider.SearchAltBaseImageUrl;

        public string SearchImageBaseUrl => _valueProvider.SearchBaseImageUrl;

        public string SearchImageHighResBaseUrl => _valueProvider.SearchHiResBaseImageUrl;

        public string SwatchImageBaseUrl => _valueProvider.SearchSwatchBaseImageUrl;

        /// <summary>
        /// Builds a ProductSelectedMessage for the tapped item, sends a select-item analytics
        /// event, then publishes the message. A null item is logged and ignored.
        /// </summary>
        public void SelectItem(SearchItem searchItem, int selectedItemPosition, bool IsAutoRedirect = false, object imagedata = null)
        {
            if (searchItem == null)
            {
                _loggingProvider.Value.Error($"Null Item | {SearchConfig?.Department?.Name ?? string.Empty} {SearchConfig?.Category?.Name ?? string.Empty} - SearchTerm: {SearchConfig?.SearchTerm ?? string.Empty}",
                    nameof(SearchViewModel) + " - " + nameof(SelectItem) + "()");
                return;
            }

            var selectedSearchItem = searchItem;

            // Position 0 means the item itself, and position n picks Colours[n - 1], e.g. 2
            // selects the second colour. An out-of-range position keeps the item.
            if (selectedItemPosition > 0)
            {
                var finalColour = searchItem.Colours?.ElementAtOrDefault(selectedItemPosition - 1);
                if (finalColour != null)
                {
                    selectedSearchItem = finalColour;
                }
            }

            // A colour variant without an item number falls back to the parent's number.
            var updatedItemNumber = (!string.IsNullOrEmpty(selectedSearchItem.ItemNumber)) ? selectedSearchItem.ItemNumber : searchItem.ItemNumber;
            ProductSelectedMessage message;

            // Sale and clearance searches send embedded clearance item info and open as Category.
            if (SearchType.IsSaleClearance())
            {
                message = new ProductSelectedMessage(null, updatedItemNumber, null, CreateClearanceItemInfoItemFromSearchItem(searchItem), null, null, null, selectedSearchItem.Colour, SourceContextType.Clearance, SearchType.Category, false, false, false, null, searchItem.ImageViewMetaData)
                {
                    PlaceholderItemNumber = updatedItemNumber,
                    PlaceholderItemPrice = _clientSession.ContentConfig.Currency.FormattedPrice(searchItem.Price, false),
                    PlaceholderItemTitle = searchItem.Name

                };
            }
            else if (searchItem.SearchType == SearchType.SBC || _clientSession.AppConfig.IsConfigurablePDP(searchItem.ApiUrl))
            {
                // SBC items and configurable PDP URLs navigate by the selected variant's URL and
                // send a sofa event.
                message = new ProductSelectedMessage(selectedSearchItem.Url, SourceContextType.SelfSelect)
                {
                    PlaceholderItemNumber = updatedItemNumber,
                    PlaceholderItemPrice = _clientSession.ContentConfig.Currency.FormattedPrice(searchItem.Price, false),
                    PlaceholderItemTitle = searchItem.Name
                };

                _analytics.SendEventToFirebase("sofa", "plp_sofa_selected", searchItem?.ItemFit ?? string.Empty);
            }
            else if (searchItem.SearchType == SearchType.FreeTypeSearch)
            {
                // Free-type items keep their own search type; favourites are matched by the item
                // code with dashes added.
                message = new ProductSelectedMessage(null, updatedItemNumber, selectedSearchItem.SetItems?.Select(s => new SetItem { ItemNumber = s.ItemNumber, Name = s.Name, Brand = s.Brand, Price = s.Price }).ToList(), null, FavoritesTabletViewModel.Favourites?.Where(fav => fav.ItemCode == selectedSearchItem.ItemNumber.AddDashesInItemCode()).FirstOrDefault(), searchItem.Url, null, selectedSearchItem.Colour, SourceContextType.Plp, searchItem.SearchType, false, searchItem.IsPersonalised, false, null, searchItem.ImageViewMetaData);
            }
            else
            {
                // Other items open as Category and carry a search image URL built from the image
                // base and the variant's image.
                message = new ProductSelectedMessage(null, updatedItemNumber, selectedSearchItem.SetItems?.Select(s => new SetItem { ItemNumber = s.ItemNumber, Name = s.Name, Brand = s.Brand, Price = s.Price }).ToList(), null, FavoritesTabletViewModel.Favourites?.Where(fav1 => fav1.ItemCode == selectedSearchItem.ItemNumber.AddDashesInItemCode()).FirstOrDefault(), searchItem.Url, null, selectedSearchItem.Colour, SourceContextType.Plp, SearchType.Category, false, searchItem.IsPersonalised, false, GetSearchImageBaseUrl(false) + selectedSearchItem?.SearchImage, searchItem.ImageViewMetaData)
                {
                    PlaceholderItemNumber = updatedItemNumber,
                    PlaceholderItemPrice = _clientSession.ContentConfig.Currency.FormattedPrice(searchItem.Price, false),
                    PlaceholderItemTitle = searchItem.Name
                };
            }

            var eventToTrack = new Dictionary<object, object>();

            // Clearance searches flag the selected item as clearance before it is tracked.
            if (SearchType.IsClearance() && !selectedSearchItem.IsClearance)
            {
                selectedSearchItem.IsClearance = true;

            }

            eventToTrack.Add(_firebaseStrings.Currency, _clientSession.ContentConfig.Currency.Code);
            eventToTrack.Add(_firebaseStrings.Value, selectedSearchItem.Price);
            eventToTrack.Add(_firebaseStrings.OriginalPrice, selectedSearchItem.WasPrice);
            eventToTrack.Add(_firebaseStrings.MarkdownItem, selectedSearchItem.MarkdownType != MarkdownType.None);
            eventToTrack.Add(_firebaseStrings.ItemBrand, selectedSearchItem.Brand ?? "");
            eventToTrack.Add(_firebaseStrings.ItemId, selectedSearchItem.ItemNumber ?? "");
            eventToTrack.Add(_firebaseStrings.ItemName, selectedSearchItem.ProductName ?? "");
            eventToTrack.Add(_firebaseStrings.ItemVariant, selectedSearchItem.Colour ?? "");
            eventToTrack.Add(_firebaseStrings.ItemCategory, selectedSearchItem.ProductType ?? "");

            _analytics.SendEventToFirebase(_firebaseStrings.SelectItem, "PLP Selected Item", new List<SearchItem>() { selectedSearchItem }, eventToTrack);

            // Set on whichever message was built, then published without waiting.
            message.IsAutoRedirect = IsAutoRedirect;
            MessageHub.Current.PublishAsync(message);
        }


        /// <summary>
        /// Stores the current ColumnLayout together with the given orientation in the local machine
        /// blob cache.
        /// </summary>
        public async Task SaveColumnLayout(Orientation orientation)
        {
            // The key includes the search type name and ends with a space. LoadColumnLayout
            // must build exactly the same key.
            await BlobCache.LocalMachine.InsertObject($"SearchResultsColumnLayoutCache_{SearchType.ToString()} ", new ColumnLayoutCache()
            {
                ColumnLayout = ColumnLayout,
                Orientation = orientation
            });
        }

        public async Task LoadColumnLayout(Orientation orientation)
        {
            // A missing key or any read error yields an empty entry, whose null layout leads to
            // the device defaults.
            var columnLayout = await BlobCache.LocalMachine.GetObject<ColumnLayoutCache>($"SearchResultsColumnLayoutCache_{SearchType.ToString()} ").Catch(Observable.Return<ColumnLayoutCache>(new ColumnLayoutCache()));

            if (columnLayout.ColumnLayout != null && columnLayout.ColumnLayout != SearchResultsColumnLayout.Undefined)
            {
                // A layout saved in the other orientation is adapted and tablets use fixed
                // defaults. On phones a portrait layout maps two columns to one and anything else
                // to two; a landscape layout maps one to two and anything else to three.
                if (columnLayout.Orientation != null && columnLayout.Orientation != orientation)
                {
                    if (DeviceDetail.Current.Device.IsTabletDevice)
                    {
                        SetTabletColumnLayout(orientation);
                    }
                    else if (columnLayout.Orientation == Orientation.Portrait)
                    {
                        ColumnLayout = columnLayout.ColumnLayout == SearchResultsColumnLayout.TwoColumn
                            ? SearchResultsColumnLayout.OneColumn
                            : SearchResultsColumnLayout.TwoColumn;
                    }
                    else
                    {
                        ColumnLayout = columnLayout.ColumnLayout == SearchResultsColumnLayout.OneColumn
                            ? SearchResultsColumnLayout.TwoColumn
                            : SearchResultsColumnLayout.ThreeColumn;
                    }
                }
                else
                {
                    // Same orientation, or none recorded: the saved layout is reused.
                    ColumnLayout = columnLayout.ColumnLayout.Value;
                }
            }
            else if (DeviceDetail.Current.Device.IsTabletDevice)
            {
                SetTabletColumnLayout(orientation);
            }
            else
            {
                // Phone default without a saved layout: three columns in portrait and two in
                // landscape.
                ColumnLayout = orientation == Orientation.Portrait
                    ? SearchResultsColumnLayout.ThreeColumn
                    : SearchResultsColumnLayout.TwoColumn;
            }

        }

        /// <summary>
        /// Tablets use four columns in portrait and three in landscape.
        /// </summary>
        private void SetTabletColumnLayout(Orientation orientation)
        {
            if (orientation == Orientation.Portrait)
            {
                ColumnLayout = SearchResultsColumnLayout.FourColumn;
            }
            else
            {
                ColumnLayout = SearchResultsColumnLayout.ThreeColumn;
            }
        }

        /// <summary>
        /// Builds a relative keyword URL. 'red' gives
        /// 'search?Keyword=red&amp;DirectPIDEnabled=true', and with filter 'x' it gives
        /// 'search?Keyword=red&amp;filters=x&amp;DirectPIDEnabled=true'. Trim removes the trailing
        /// space of the filter form.
        /// </summary>
        private static string formatKeywordApiUrl(string keyword, string filter)
        {
            var returnUrl = "search?Keyword=" + keyword;
            if (!string.IsNullOrEmpty(filter))
            {
                returnUrl = returnUrl + "&filters=" + filter + "&DirectPIDEnabled=true ";
            }
            else
            {
                returnUrl += "&DirectPIDEnabled=true";
            }

            return returnUrl.Trim();
        }

        /// <summary>
        /// Sale-event URL types win. Otherwise 'keyword' anywhere in the URL gives a keyword type,
        /// refined outside international mode to sale (absolute URL path contains 'sale') or
        /// clearance (URL contains 'clearance'). Everything else, including null, is Category.
        /// </summary>
        private SearchType DiscoverSearchTypeFromUrl(string url)
        {
            if (url == null)
            {
                return SearchType.Category;
            }

            var enumType = _navigationUrlParserService.GetNavigationUrlType(url);

            if (enumType == NavigationUrlType.ProductListPageSaleEventKeyword)
            {
                return SearchType.SaleEventKeyword;
            }
            if (enumType == NavigationUrlType.ProductListPageSaleEventCategory)
            {
                return SearchType.SaleEventCategory;
            }

            var hasKeyword = url.Contains("keyword", StringComparison.OrdinalIgnoreCase);
            bool hasSale = false;
            // Relative URLs fail this parse, so they never count as sale.
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                hasSale = uri.AbsolutePath.Contains("sale", StringComparison.OrdinalIgnoreCase);
            }
            var hasClearance = url.Contains("clearance", StringComparison.OrdinalIgnoreCase);
            var isInternational = _internationalService.IsInternational;

            // More-or-less the only supported value for International is Keyword

            if (hasKeyword)
            {

                if (hasSale && !isInternational)
                {
                    return SearchType.SaleKeyword;
                }

                if (hasClearance && !isInternational)
                {
                    return SearchType.ClearanceKeyword;
                }

                return SearchType.Keyword;
            }

            return SearchType.Category;
        }

        /// <summary>
        /// For a category URL with a single segment after 'category/', moves an '_srt' part into
        /// its own path segment without the underscore, e.g. 'api/category/men_srt-24' becomes
        /// 'api/category/men/srt-24'.
        /// </summary>
        private static string FixSrtFilter(string apiUrl)
        {
            if (apiUrl?.ToLower().Contains("category") == true && apiUrl.ToLower().Contains("srt"))
            {
                if (apiUrl?.ToLower().Split(new string[] { "category/" }, StringSplitOptions.RemoveEmptyEntries)?.ElementAtOrDefault(1) is
                    { } filterPortion && !filterPortion.Contains('/'))
                {
                    var srtIndex = apiUrl.IndexOf("_srt", StringComparison.OrdinalIgnoreCase);
                    if (srtIndex >= 0)
                    {
                        // The part ends at the next underscore or at the end of the URL.
                        var srtEndIndex = apiUrl.IndexOf("_", srtIndex + 1, StringComparison.Ordinal);
                        if (srtEndIndex < 0)
                        {
                            srtEndIndex = apiUrl.Length;
                        }
                        var srtFilter = apiUrl.Substring(srtIndex, srtEndIndex - srtIndex);
                        apiUrl = apiUrl.Replace(srtFilter, "");
                        apiUrl += "/" + srtFilter.Replace("_", "");
                    }
                }
            }
            return apiUrl;
        }

        /// <summary>
        /// Converts an srt offset to a 1-based page of 24, e.g. 'srt-48' gives 3. An offset below
        /// 24, not a multiple of 24, unparsable or absent gives 1.
        /// </summary>
        private static int GetPageNoFromApiUrl(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (url.ToLower().Contains("srt-"))
                {
                    var srtValuePortion = url.ToLower().Split(new string[] { "srt-" }, StringSplitOptions.RemoveEmptyEntries);
                    if (srtValuePortion.Length > 1)
                    {
                        // The number ends at the first '/', '?', '&' or '_'.
                        var charSplits = new string[] { "/", "?", "&", "_"};
                        var numericPortion = srtValuePortion[1].Split(charSplits, StringSplitOptions.RemoveEmptyEntries);
                        if (numericPortion.Length > 0)
                        {
                            int.TryParse(numericPortion[0], out var total);
                            if (total >= 24 && total % 24 == 0)
                            {
                                return (total / 24) + 1;
                            }
                        }
                    }
                }
            }
            return 1;
        }


        /// <summary>
        /// Appends a space, then '&amp;' for keyword types or '?' for others, and the names joined
        /// by '-', e.g. ' &amp;ExcludeDataElements=filters-suggestions'.
        /// </summary>
        private string AddExcludedDataElementsToUrl(string url, string[] dataElements)
        {
            if (SearchType.IsKeyword())
            {
                url += " &ExcludeDataElements=" + string.Join(HyphenCharacter, dataElements);
            }
            else
            {
                url += " ?ExcludeDataElements=" + string.Join(HyphenCharacter, dataElements);
            }

            return url;
        }

        /// <summary>
        /// Copies the search item's fields into a clearance info item whose media has one main
        /// image from the search image base.
        /// </summary>
        ClearanceItemInfoItem CreateClearanceItemInfoItemFromSearchItem(SearchItem searchItem)
        {
            var item = new ClearanceItemInfoItem
            {
                ApiUrl = searchItem.ApiUrl,
                Composition = searchItem.Composition,
                FurtherReductions = searchItem.FurtherReductions
            };

            if (searchItem.History != null)
            {
                // History is wrapped only when present.
                item.History = new ClearanceItemInfoItemHistory { PriceHistory = searchItem.History?.PriceHistory };
            }

            item.ItemNumber = searchItem.ItemNumber;
            item.ItemOptions = searchItem.ItemOptions;
            item.Name = searchItem.Name;
            item.Url = searchItem.Url;
            item.Brand = searchItem.Brand;

            item.Media = new ShotMedia()
            {
                ImageBaseUrl = SearchImageBaseUrl,
                ValidImageTypes = new List<string>() { ValidImageType.Search.ToString(), ValidImageType.Swatch.ToString() },
                MediaItems = new List<MediaItem>()
            {
                new MediaItem() { FileName = searchItem.SearchImage, Name = searchItem.ItemNumber, Type = ValidImageType.Main.ToString() } }
            };
            return item;
        }

        /// <summary>
        /// Flips IsFavourite right after starting the add or remove call. The callback passed to
        /// the favourites context flips it again, and that context decides when the callback runs.
        /// </summary>
        public void FavouriteTapped(SearchItem ActiveItem)
        {
            _favouritesViewModel ??= ServiceProviderServiceExtensions.GetRequiredService<FavouritesDataContext>(Ioc.Default);

            if (!ActiveItem.IsFavourite)
            {
                // At the favourites limit nothing is added, and a FavouritesFull alert is
                // published instead.
                if (!_favouritesViewModel.CheckFavouritesHasExceeded())
                {
                    // Casts the session to the app's ClientSession type for its currency
                    // formatter; both prices are formatted with their min and max values.
                    var activeItemFormattedPrice = ((TelmeZo.Models.ClientSession)_clientSession).ContentConfig.Currency.FormattedPrice(ActiveItem.Price, ActiveItem.MinPrice, ActiveItem.Price, false);
                    var activeItemOriginFormattedPrice = ((TelmeZo.Models.ClientSession)_clientSession).ContentConfig.Currency.FormattedPrice(ActiveItem.WasPrice, ActiveItem.OriginalMinPrice, ActiveItem.OriginalMaxPrice, false);

                    var favouriteItem = new ShoppingListItem(ActiveItem.ItemNumber, "-1", ActiveItem.Name, GetSearchImageBaseUrl(false) + ActiveItem.SearchImage, activeItemFormattedPrice, null, ActiveItem.Brand, ActiveItem.ProductName, ActiveItem.TPStyleDescription, ActiveItem.TPSearchDescription, string.Empty, ActiveItem.Department, null, activeItemOriginFormattedPrice);
                    _favouritesViewModel.AddFavourite(favouriteItem, SourceContextType.Plp, () =>
                    {
                        ActiveItem.IsFavourite = !ActiveItem.IsFavourite;
                    }).ConfigureAwait(false);

                    ActiveItem.IsFavourite = !ActiveItem.IsFavourite;
                }
                else
                {
                    MessageHub.Current.PublishAsync(new DisplayAlertMessage
                    {
                        AlertType = AlertType.FavouritesFull
                    });
                }
            }
            else
            {
                _favouritesViewModel.RemoveFavourite(ActiveItem.ItemNumber, ActiveItem.Name, "-1", SourceContextType.Plp, () =>
                {
                    ActiveItem.IsFavourite = !ActiveItem.IsFavourite;
                }).ConfigureAwait(false);

                ActiveItem.IsFavourite = !ActiveItem.IsFavourite;
            }
        }

        /// <summary>
        /// True only for ClearanceKeyword and SaleKeyword.
        /// </summary>
        public bool IsSaleClearance()
        {
            return SearchType == SearchType.ClearanceKeyword || SearchType == SearchType.SaleKeyword;
        }

        public bool IsSaleEvent()
        {
            return SearchType.IsSaleEvent();
        }

        /// <summary>
        /// Null or empty URLs are not logged.
        /// </summary>
        private void LogSearchFailure(string url)
        {
            if (!url.IsNullOrEmpty())
            {
                _loggingProvider.Value.Error(url,
                    $"{nameof(SearchViewModel)} - No Search Results for Url");
            }
        }

        /// <summary>
        /// If the user has made a keyword search, and we then select a gender filter, we need to ditch the gender filter
        /// in order to see relevant results for the initial search term
        /// </summary>
        public bool ShouldRemoveAllFilters()
        {
            // Applies only to keyword-started searches outside sale and clearance; true when the
            // gender filter has any selected option.
            if (!string.IsNullOrEmpty(InitialKeyword) && !SearchType.IsSaleClearance())
            {
                if ((SearchFilters?.Count ?? 0) > 0)
                {
                    var genderFilter = SearchFilters?.Where(x => x.Name == "gender").FirstOrDefault();

                    return (genderFilter?.FilterOptions?.Count(a => a.Selected == "true") ?? 0) > 0;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the URL contains any configured horizontal-filter URL fragment; a null URL or
        /// missing config gives false.
        /// </summary>
        public bool ShouldShowHorizontalFilter(string currentApiUrl)
        {
            if (currentApiUrl is null)
            {
                return false;
            }

            return _valueProvider.EnrichedPlpFiltering?.SearchCategoryHorizontalFilterConfigs?.Any(configs =>
                    configs.SearchCategoryHorizontalFilterUrls?.Any(x => currentApiUrl.Contains(x)) == true) ==
                true;
        }

        /// <summary>
        /// Clears the current results first so the page-index gate lets the new request through. It
        /// then loads the filter's URL as a refine request and records which pill was tapped.
        /// </summary>
        public async Task QuickFilterSelected(QuickFilter filter, bool shouldShowQuickFilterImage)
        {
            ClearResults();

            _currentCanonicalUrl = filter.FilterUrl;

            var apiUrl = ConstructApiUrl(filter.FilterUrl);
            await GetResultsAsync(apiUrl, false, source: SourceContextType.SearchRefine);

            SendSearchBannerFirebaseEvent(filter.Title, !string.IsNullOrEmpty(filter.ImageUrl), shouldShowQuickFilterImage);
        }

        /// <summary>
        /// Maps '/shop__' to '/' and removes '/shop'. Keyword filter URLs go straight after the
        /// base address and others under '/category', e.g. '/shop__men' becomes the base address
        /// plus '/category/men'.
        /// </summary>
        private string ConstructApiUrl(string filterUrl)
        {
            string CleanUrl(string url) => url.Replace("/shop__", "/").Replace("/shop", "");

            const string keywordEndpoint = "/search?keyword=";
            const string categoryEndpoint = "/category";
            if (filterUrl.StartsWith(keywordEndpoint, StringComparison.OrdinalIgnoreCase))
            {
                return $"{this._catalogueService.BaseAddress}{CleanUrl(filterUrl)}";
            }

            return $"{this._catalogueService.BaseAddress}{categoryEndpoint}{CleanUrl(filterUrl)}";
        }

        private IReadOnlyDictionary<string, object> GetFacebookSearchResultsEventData()
        {
            // Event type is INT_SearchResult for international sessions and UK_SearchResult
            // otherwise.
            var type = _clientSession.AppConfig?.IsInternational == true ? "INT_SearchResult" : "UK_SearchResult";

            return new Dictionary<string, object> {
                { "fb_content_type", "product_group" },
                { "category_type", SearchTitle },
                { "fb_currency", _clientSession.ContentConfig.Currency.Code },
                { "type", type }
            };
        }

        public void SendFacebookSearchResultsEvent()
        {
            // No event is sent while the title is empty.
            if (!string.IsNullOrEmpty(SearchTitle))
            {
                var facebookEventData = GetFacebookSearchResultsEventData();
                _facebookService.SendEvent("fb_mobile_search", facebookEventData);
            }
        }

        /// <summary>
        /// The provider decides whether the URL maps to a storefront. On success the raw URL is
        /// kept as StorefrontUrl and the type becomes SBC; otherwise the empty state is shown.
        /// </summary>
        public void ConfigureForCmsStoreFrontFromFreeTypeSearch(string storeFrontUrl)
        {
            StorefrontUrl = _cmsUrlProvider.GetCMSStorefront(storeFrontUrl);

            if (!string.IsNullOrEmpty(StorefrontUrl))
            {
                SearchType = SearchType.SBC;
                StorefrontUrl = storeFrontUrl;
                Status = SearchStatus.LoadStoreFront;
            }
            else
            {
                ShowNoResults();
            }
        }

        /// <summary>
        /// Publishes the storefront page excluded from the back stack; nothing happens without a
        /// storefront URL.
        /// </summary>
        public void NavigateToCmsStoreFront()
        {
            if (!string.IsNullOrEmpty(StorefrontUrl))
            {
                _messengerHub.PublishAsync(new CMSStorefrontSelectedMessage() { PageId = StorefrontUrl, ExcludeFromBackStack = true });
            }
        }
        /// <summary>
        /// Rebuilds the sale-event query from InitialApiUrl, the active filters and the sort value,
        /// and resets the page gate so the same page index loads again.
        /// </summary>
        public async Task GetSaleEventSortedResultsAsync(string sortValue = null)
        {
            LastRequestedPageIndex = 0;
            SortValue = sortValue;
            var activeFiltersAndSortOptions = SearchFilterHelper.GetActiveSaleEventFiltersAndOptions(SearchFilters);
            var searchQueryUrl = SearchQuery.CreateFromFilterCollection(InitialApiUrl, activeFiltersAndSortOptions, sortValue).CreateUrl(_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl ?? "https://sale.shop.example/");
            await GetResultsAsync(searchQueryUrl, false, searchType: SearchType, source: SourceContextType.MyAccount);
        }

        private void SendTranslatedSearchTermFirebaseEvent(string currentApiUrl)
        {
            // Runs only for non en-gb languages and absolute URLs with a query; the keyword
            // parameter, or an empty string, is reported as the translated term.
            if (!_clientSession.Country.SelectedLanguage.LanguageCode.Equals("en-gb", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(currentApiUrl, UriKind.Absolute, out var uri))
                if (!string.IsNullOrEmpty(uri?.Query))
                {
                    var query = HttpUtility.ParseQueryString(uri.Query);
                    var translatedValue = query.Get("keyword");
                    _analytics.SendEventToFirebase(_firebaseStrings.Search, "search_term_translated", translatedValue ?? string.Empty);
                }
        }

        public void SendScreenViewEvent()
        {
            // Reports InitialApiUrl as the page location, falling back to CurrentApiUrl when it is
            // empty.
            var screenName = string.IsNullOrEmpty(InitialApiUrl) ? CurrentApiUrl : InitialApiUrl;
            
            Dictionary<string, string> metaData = new Dictionary<string, string>
            {
                {"page_location", screenName}
            };
            
            _messengerHub.PublishAsync(new AnalyticsMessage("PLP", metaData));
        }
    }
}
