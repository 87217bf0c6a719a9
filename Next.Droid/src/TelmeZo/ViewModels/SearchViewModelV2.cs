/*
 * Drives a product listing screen for keyword and category searches: it builds a criteria URL from
 * the incoming URL or keyword, fetches pages of search items, attaches product summaries in
 * batches, and hands both to a separate product-list view model for display. InitAsync sets up the
 * criteria URL and the list view model, then runs LoadSearchAsync and LoadProductSummariesAsync in
 * that order, and LoadMoreItems repeats that pair for paging. Filter and sort changes flow back
 * through UpdateCriteriaUrl, which turns the normalised filter list into a URL path or query and
 * triggers a fresh search. The _isLoading flag and the two loaded counters are shared by the load
 * methods and decide whether a call does any work. Analytics events for Firebase, Facebook,
 * Monetate, Branch and a realtime ingress service go out as results arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Web;
using BranchXamarinSDK;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm;
using AlmeTix.Shared.Epm.Modellers.Plp;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.ViewModels.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using SearchItem = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchItem;
using SearchResponse = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchResponse;
using FilterOption = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.FilterOption;

namespace TelmeZo.ViewModels
{
    /// <summary>
    /// Implements IPlpHostListener and registers itself on the product list view model in
    /// InitAsync, so the list can call back into this host.
    /// </summary>
    public class SearchViewModelV2 : BaseViewModel, IPlpHostListener
    {
        /// <summary>
        /// Every service is resolved from the container when the instance is constructed;
        /// GetRequiredService throws if a registration is absent, so construction fails rather than
        /// leaving a null field.
        /// </summary>
        private readonly IAdminService _adminService = Ioc.Default.GetRequiredService<IAdminService>();
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IAppValueProvider _appValueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        private readonly IConnectivityHelper _connectivity = Ioc.Default.GetRequiredService<IConnectivityHelper>();
        private readonly IEpmSearchService _epmSearchService = Ioc.Default.GetRequiredService<IEpmSearchService>();
        private readonly IEpmProductSummaryService _epmProductSummaryService = Ioc.Default.GetRequiredService<IEpmProductSummaryService>();
        private readonly IFacebookService _facebookService = Ioc.Default.GetRequiredService<IFacebookService>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        private readonly IMonetateService _monetateService = Ioc.Default.GetRequiredService<IMonetateService>();
        private readonly IRealtimeIngressService _realtimeIngressService = Ioc.Default.GetRequiredService<IRealtimeIngressService>();
        private readonly IStringFormatProvider _stringFormatProvider = Ioc.Default.GetRequiredService<IStringFormatProvider>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        /// <summary>
        /// Wrapped in Lazy, so the logging provider is resolved only on the first .Value access,
        /// not at construction.
        /// </summary>
        private readonly Lazy<ILoggingProvider> _loggingProvider = Ioc.Default.GetRequiredService<Lazy<ILoggingProvider>>();

        /// <summary>
        /// Matches an audience segment such as "-0-abc12" or "0-abc12" anywhere in a URL (optional
        /// hyphen, then "0-", then letters and digits); UpdateCriteriaUrl strips every such match
        /// before rebuilding the filter path.
        /// </summary>
        private readonly Regex _bloomreachAudienceRegex = new Regex(@"[-]?0-[a-zA-Z0-9]+");
        /// <summary>
        /// Same segment pattern, but it requires the leading hyphen and only matches at the very
        /// end of the URL; InitAsync uses it to move a trailing segment to the front of the last
        /// path segment.
        /// </summary>
        private readonly Regex _bloomreachAudienceLeadingHyphenOnlyRegex = new Regex(@"-0-[a-zA-Z0-9]+$");
        private readonly Regex _categoryUrlSegmentRegex = new Regex(@"(?<=\/shop\/)([^/]*)");
        /// <summary>
        /// Matches a price path part such as "/minprice-100-maxprice-5000" or
        /// "-minprice-100-maxprice-5000", so an old price range can be removed before a new one is
        /// appended.
        /// </summary>
        private readonly Regex _priceFilterRegex = new Regex(@"[\/-]minprice-[0-9]*-maxprice-[0-9]*");

        private SearchStatus _status = SearchStatus.NotDefined;
        /// <summary>
        /// Starts as a one-character placeholder, so string.IsNullOrEmpty checks on the title are
        /// false until SetSearchTitle assigns a real title.
        /// </summary>
        private string _searchTitle = "\u205F";
        private bool _isInitialised;
        private bool _isLoading;
        private bool _shouldShowColorChips;
        private readonly int _searchItemsBatchSize;
        private readonly int _productSummariesBatchSize;
        /// <summary>
        /// Number of search items already fetched; LoadSearchAsync compares it with
        /// _productSummariesLoadedCount and _totalResults to decide whether another page may be
        /// requested.
        /// </summary>
        private int _searchItemsLoadedCount;
        /// <summary>
        /// Number of fetched items that already have a product summary; while it is below
        /// _searchItemsLoadedCount, LoadSearchAsync refuses to fetch another page.
        /// </summary>
        private int _productSummariesLoadedCount;
        /// <summary>
        /// Set only on a first-page load in GetSearchAsync, and used by SetSearchTitle as a
        /// fallback title.
        /// </summary>
        private string _seoHeading;

        private SearchResponse _searchResponse;
        private List<SearchItem> _searchResults;
        private List<Filter> _searchFilters;
        private Sorting _searchSorting;
        private SearchType _searchType;
        private int _totalResults;

        private IPlpViewModel _productListViewModel;

        /// <summary>
        /// Checked on each access, so toggling the feature changes which URL builder
        /// UpdateCriteriaUrl uses on the next call.
        /// </summary>
        public bool NewTaxonomyEnabled =>  _featureService.IsFeatureActive("Taxonomy");
        
        private string _criteriaUrl;

        /// <summary>
        /// The trailing slash is trimmed so appending "/search?w=..." or a relative path starting
        /// with "/" yields exactly one slash.
        /// </summary>
        private string SiteUrl => _clientSession.Country.SearchCriteriaBaseUrl.TrimEnd('/');

        public SearchResponse SearchResponse
        {
            get => _searchResponse;
            set => RaiseAndUpdate(ref _searchResponse, value);
        }

        public List<SearchItem> SearchResults
        {
            get => _searchResults;
            set => RaiseAndUpdate(ref _searchResults, value);
        }

        public List<Filter> SearchFilters
        {
            get => _searchFilters;
            set => RaiseAndUpdate(ref _searchFilters, value);
        }

        public Sorting SearchSorting
        {
            get => _searchSorting;
            set => RaiseAndUpdate(ref _searchSorting, value);
        }

        public SearchType SearchType
        {
            get => _searchType;
            set => RaiseAndUpdate(ref _searchType, value);
        }

        public SearchStatus Status
        {
            get => _status;
            set => RaiseAndUpdate(ref _status, value);
        }

        public string SearchTitle
        {
            get => _searchTitle;
            set => RaiseAndUpdate(ref _searchTitle, value);
        }

        public int TotalResults
        {
            get => _totalResults;
            set => RaiseAndUpdate(ref _totalResults, value);
        }

        public string InitialUrl { get; set; }
        public string InitialApiUrl { get; set; }
        public string InitialKeyword { get; set; }
        public Department InitialDepartment { get; set; }
        public bool IsSuggestion { get; set; }
        public string CanonicalUrl { get; set; }
        public string BloomreachAudienceSegment { get; set; }
        public bool SortIsUserSelected { get; set; }
        public string CriteriaUrl
        {
            get => _criteriaUrl;
            // Spaces become "%20" on every assignment; null stays null.
            set => _criteriaUrl = value?.Replace(" ", "%20");
        }
        public string StorefrontUrl { get; set; }
        public string SearchImageBaseUrl => _appValueProvider.SearchBaseImageUrl;

        public string SearchHiResBaseImageUrl => _appValueProvider.SearchHiResBaseImageUrl;
        /// <summary>
        /// Returns the same hi-res search image URL as SearchHiResBaseImageUrl; InitAsync passes it
        /// as the first image URL in both branches.
        /// </summary>
        public string StudioShotBaseUrl => _appValueProvider.SearchHiResBaseImageUrl;
        public string SwatchImageBaseUrl => _appValueProvider.SearchSwatchBaseImageUrl;

        public SearchResultsColumnLayout ColumnLayout { get; set; }

        /// <summary>
        /// Picks a plural form from the count, e.g. 1 gives the "1 Item" form and 25 the "{0}
        /// Items" form; zero or a negative count gives the "No Items" text.
        /// </summary>
        public string HeaderRecordCount => TotalResults > 0
            ? _translationProvider.Translate(TotalResults.ToString(), "{0} Items", "1 Item", "No Items")
            : _translationProvider.Translate("No Items");

        /// <summary>
        /// Both callbacks default to empty delegates so they can be invoked without a null check;
        /// InitAsync calls InitialLoadComplete once the first search page has loaded.
        /// </summary>
        public Action InitialLoadComplete { get; set; } = () => { };
        public Action RemoveFromBackStack { get; set; } = () => { };
        /// <summary>
        /// Created on first access from the current SearchType and _shouldShowColorChips, so
        /// InitAsync must set _shouldShowColorChips before touching this property; later changes to
        /// either value do not recreate it.
        /// </summary>
        public IPlpViewModel ProductListViewModel => _productListViewModel ??= _plpViewModelFactory.Create(SearchType, _shouldShowColorChips);

        private readonly IPlpViewModelFactory _plpViewModelFactory = Ioc.Default.GetRequiredService<IPlpViewModelFactory>();

        /// <summary>
        /// Reads both batch sizes from app values but leaves the search type, initial URL and
        /// screen name at their defaults.
        /// </summary>
        public SearchViewModelV2()
        {
            _searchItemsBatchSize = _appValueProvider.PlpSearchItemsBatchSize;
            _productSummariesBatchSize = _appValueProvider.PlpProductSummariesBatchSize;
        }

        public SearchViewModelV2(SearchType searchType, string initialUrl = "", string initialKeyword = "", string canonicalUrl = "", Department initialDepartment = null, bool isSuggestion = false)
        {
            _searchType = searchType;
            InitialUrl = initialUrl;
            InitialKeyword = initialKeyword;
            InitialDepartment = initialDepartment;
            IsSuggestion = isSuggestion;
            CanonicalUrl = canonicalUrl;
            // Only this constructor sets the screen name; the parameterless one leaves it unset.
            ScreenName = "PLP";
            _searchItemsBatchSize = _appValueProvider.PlpSearchItemsBatchSize;
            _productSummariesBatchSize = _appValueProvider.PlpProductSummariesBatchSize;
        }

        /// <summary>
        /// Runs once per instance: the _isInitialised flag is set only after the first search page
        /// has loaded, so a second call during that await is not blocked.
        /// </summary>
        public override async Task InitAsync()
        {
            if (_isInitialised)
            {
                return;
            }

            _loggingProvider.Value.TrackEvent("Plp.Init",
                new Dictionary<string, string>
                {
                    { nameof(SearchType), SearchType.ToString() },
                    { nameof(InitialKeyword), InitialKeyword ?? string.Empty },
                    { nameof(InitialUrl), InitialUrl ?? string.Empty }
                });
            
            // Must run before the first ProductListViewModel access below, because the lazily
            // created list view model captures this value.
            _shouldShowColorChips = ShouldShowHorizontalFilter(InitialUrl);
    

            ProductListViewModel.SetProductListHostListener(this);
            // Loads more products before the list end is reached; e.g. batch sizes 12 for
            // summaries and 60 for search items give Math.Min(24, 30) = 24.
            ProductListViewModel.GetMoreProductsThreshold = Math.Min(_productSummariesBatchSize * 2, _searchItemsBatchSize / 2);
            await ProductListViewModel.InitAsync();

            // The image-manager path needs the feature flag and all three configured values; if
            // any is missing the older base-URL path below is used.
            if (_featureService.IsFeatureActive("imagemanager") && !string.IsNullOrEmpty(_appValueProvider.IMSearchBaseUrl) &&
                !string.IsNullOrEmpty(_appValueProvider.IMSearchHiResSuffix) && !string.IsNullOrEmpty(_appValueProvider.IMSearchLowResSuffix))
            {
                var imageSuffix = $"?{_appValueProvider.IMSearchLowResSuffix}";
                // On LTE the hi-res suffix replaces the low-res one; otherwise the low-res query
                // string is kept.
                if (_connectivity.CheckLTEStatus())
                {
                    imageSuffix = $"?{_appValueProvider.IMSearchHiResSuffix}";
                }
                ProductListViewModel.SetImageUrls(StudioShotBaseUrl, _appValueProvider.IMSearchBaseUrl, SwatchImageBaseUrl, imageSuffix);
            }
            else
            {

                var imageBaseUrl = SearchImageBaseUrl;

                // Hi-res imagery needs the app setting, a configured hi-res URL and an LTE
                // connection; any one missing keeps the standard search image URL.
                if (_appValueProvider.UseHighResImageryOnPLP && !string.IsNullOrEmpty(SearchHiResBaseImageUrl) && _connectivity.CheckLTEStatus()) // Is LTE?
                {
                    imageBaseUrl = SearchHiResBaseImageUrl;
                }

                ProductListViewModel.SetImageUrls(StudioShotBaseUrl, imageBaseUrl, SwatchImageBaseUrl, "");
            }

            // Analytics failures are swallowed so they never stop the screen from loading; the
            // Monetate call is fire-and-forget, so its own later failures are not caught here.
            try
            {
                _monetateService.TrackPageView(MonetatePageType.List)
                    .FireAndForget();

                _analytics.TagEvent(BranchEventType.VIEW_ITEM);
            }
            catch
            {
                //thats ok
            }

            if (SearchType == SearchType.Keyword)
            {
                // Suggestion taps are not tracked as a submitted keyword search here.
                if (!IsSuggestion)
                {
                    _analytics.PixelSearchTrack(new PixelTrackData(PixelTrackType.KeywordSearch, false)
                    {
                        EventType = "submit",
                        GroupType = "suggest",
                        SearchTerm = InitialKeyword ?? string.Empty,
                    });
                }

                // A missing or relative InitialUrl means the URL is built from the keyword; only
                // an absolute http(s) URL is used as given.
                if (string.IsNullOrEmpty(InitialUrl) || InitialUrl?.StartsWith("http", StringComparison.OrdinalIgnoreCase) == false)
                {
                    // The keyword is URL-encoded only when it contains '&', so "a&b" becomes
                    // "a%26b" instead of splitting the query; other keywords go in raw, with
                    // spaces later turned into %20 by the CriteriaUrl setter.
                    var keyword = InitialKeyword?.Contains('&') ?? false ? HttpUtility.UrlEncode(InitialKeyword) : InitialKeyword;
                    CriteriaUrl = SiteUrl + "/search?w=" + keyword;
                }
                else
                {
                    CriteriaUrl = InitialUrl;
                    // Drops the page parameter and everything after it, so paging is driven only
                    // by the offset sent in GetSearchAsync.
                    CriteriaUrl = CriteriaUrl?.Split("&p=")[0];
                }
            }
            else if (SearchType == SearchType.Category)
            {
                // Moves a trailing audience segment to the front of the last path segment.
                // Example: "/shop/a-1-0-seg" matches "-0-seg", leaving segment "0-seg" and URL
                // "/shop/a-1"; index = 6, which is below length − 1, so "-" is added and the
                // result is "/shop/0-seg-a-1".
                if (!string.IsNullOrEmpty(InitialUrl) && _bloomreachAudienceLeadingHyphenOnlyRegex.IsMatch(InitialUrl))
                {
                    var segment = _bloomreachAudienceLeadingHyphenOnlyRegex.Match(InitialUrl).Value.TrimStart('-');
                    InitialUrl = _bloomreachAudienceLeadingHyphenOnlyRegex.Replace(InitialUrl, "");
                    // The index is just after the last '/'; requiring it above 1 skips URLs whose
                    // only slash is the first character.
                    var index = InitialUrl.LastIndexOf('/') + 1;
                    if (!string.IsNullOrEmpty(segment) && index > 1)
                    {
                        // A hyphen joins the segment to the following text only when something
                        // follows the insertion point; at the end of the URL the segment is
                        // inserted bare.
                        if (index < InitialUrl.Length - 1)
                        {
                            segment += "-";
                        }

                        InitialUrl = InitialUrl.Insert(index, segment);
                    }
                }

                // A null InitialUrl makes this comparison false, so CriteriaUrl becomes null and
                // LoadSearchAsync skips the fetch entirely.
                if (InitialUrl?.StartsWith("http", StringComparison.OrdinalIgnoreCase) == false)
                {
                    CriteriaUrl = SiteUrl + InitialUrl;
                }
                else
                {
                    CriteriaUrl = InitialUrl;
                }

                // The "?p=" page marker and everything after it are removed; for keyword URLs the
                // equivalent cut is "&p=".
                CriteriaUrl = CriteriaUrl?.Split("?p=")[0];
            }

            // LoadSearchAsync fetches the first page of search items; the product summary fetch
            // after the callback fills in the details for those items.
            await LoadSearchAsync();

            _isInitialised = true;

            InitialLoadComplete?.Invoke();

            //This needs to be here to make sure the filters and product summaries load into the UI.
            //The initial load only does the search, to allow the UI to render quickly.
            await LoadProductSummariesAsync();
        }

        /// <summary>
        /// Paging entry point. LoadSearchAsync returns early while earlier items still lack
        /// summaries, so repeated calls first finish the summaries batch by batch and only then
        /// fetch the next search page.
        /// </summary>
        public async Task LoadMoreItems()
        {
            if (_isLoading)
            {
                return;
            }
            await LoadSearchAsync();
            await LoadProductSummariesAsync();
        }

        /// <summary>
        /// With clearCurrentResults false, this appends the next page; with true, it empties the
        /// list, scrolls to the top, rebuilds CriteriaUrl from the current filters and sorting, and
        /// loads from offset zero.
        /// </summary>
        public async Task LoadSearchAsync(bool clearCurrentResults = false)
        {
            if (_isLoading)
            {
                return;
            }

            // Paging guard: a page is skipped while summaries lag behind items (e.g. 60 items, 36
            // summaries) or once every result is loaded (e.g. 120 of 120); clearing bypasses both
            // checks.
            if (!clearCurrentResults)
            {
                if (_searchItemsLoadedCount > _productSummariesLoadedCount ||
                    _totalResults > 0 && _searchItemsLoadedCount == _totalResults)
                {
                    return;
                }
            }

            // Re-entry guard shared with LoadProductSummariesAsync; each return below resets it
            // after it has been set.
            _isLoading = true;
            if (clearCurrentResults)
            {
                Status = SearchStatus.Loading;
                SearchResults?.Clear();
                ProductListViewModel.ScrollToPosition(0);
                ProductListViewModel.ResetProducts();
                // Rebuilds the URL from SearchFilters and SearchSorting; when both are null,
                // UpdateCriteriaUrl only strips page and fragment parts and returns.
                CriteriaUrl = UpdateCriteriaUrl(CriteriaUrl, SearchFilters, SearchSorting);
            }
            // Records the item count before the fetch; GetSearchAsync uses the same count as the
            // offset, and the feature-flag path below uses it to find the newly added items.
            _searchItemsLoadedCount = SearchResults?.Count ?? 0;
            
            if(_searchItemsLoadedCount == 0)
            {
                ProductListViewModel.ResetProducts();
            }

            if (!string.IsNullOrEmpty(CriteriaUrl))
            {
                _loggingProvider.Value.TrackEvent("Plp.GetResults",
                        new Dictionary<string, string>
                        {
                        { nameof(SearchType), SearchType.ToString() },
                        { nameof(CriteriaUrl), CriteriaUrl ?? string.Empty }
                        });
                // Appends the new page to SearchResults and may also change CriteriaUrl,
                // InitialUrl and SearchType if the service reports a redirect.
                var searchResponse = await GetSearchAsync(CriteriaUrl, SearchType);
                // Keeps the current type when there is no response or when the response type is
                // Undefined.
                SearchType = searchResponse is {SearchType: not SearchType.Undefined} ? searchResponse.SearchType : SearchType;

                switch (searchResponse?.SearchType)
                {
                    // A redirect with a URL is sent as a deep link that replaces this screen in
                    // the navigation stack, and no results are shown here.
                    case SearchType.Redirect when !string.IsNullOrEmpty(searchResponse.RedirectUrl):
                        _messengerHub.PublishAsync(new DeepLinkMessage(searchResponse.RedirectUrl ?? string.Empty) { ReplaceInNavigationStack = true });
                        Status = SearchStatus.LoadStoreFront;
                        _isLoading = false;
                        return;
                    // Returned by GetSearchAsync when a keyword exactly matches the only result's
                    // item number; the product page was already requested there.
                    case SearchType.ProductDetail:
                        Status = SearchStatus.LoadPid;
                        _isLoading = false;
                        return;
                }

                // Any fetch with no items, including a later page, sets LoadedNoResults and logs a
                // content issue with the URL.
                if (searchResponse == null || searchResponse.TotalResults == 0 || searchResponse.Items == null ||
                    searchResponse.Items.Count == 0)
                {
                    Status = SearchStatus.LoadedNoResults;
                    _loggingProvider.Value.TrackContentIssue(
                        "content", "cloud_plp_content_issue", [
                            new("Description", "No results found for URL"),
                            new("CriteriaUrl", CriteriaUrl ?? string.Empty),
                        ]);
                    _isLoading = false;
                    return;
                }

                // With this flag on, search items are pushed to the list directly without a
                // separate summary fetch, and LoadProductSummariesAsync does nothing.
                if (_featureService.IsFeatureActive("EpmPlpImplementationWithCatApiAsSource"))
                {
                    // Newly added items are those past the pre-fetch count; e.g. 60 before and 120
                    // after gives Skip(60).Take(60).
                    var newCountToLoad = (SearchResults?.Count ?? 0) - _searchItemsLoadedCount;
                    var searchItemSubset = SearchResults?.Skip(_searchItemsLoadedCount).Take(newCountToLoad).ToList();
                    if (searchItemSubset != null && searchItemSubset.Any())
                    {
                        if (searchItemSubset.Count > 0)
                        {
                            SendSearchItemListToFirebase(searchItemSubset, TotalResults.ToString());
                            SendEventToRealtimeIngressService(searchItemSubset);
                        }

                        ProductListViewModel.IsSofaUrl = ShouldShowHorizontalFilter(CriteriaUrl);
                        ProductListViewModel.UpdateBrandedState(false, SearchTitle, HeaderRecordCount);
                        ProductListViewModel.UpdateUspBannerVisibility(searchItemSubset);
                        await ProductListViewModel.UpdateProductsAsync(searchItemSubset, SearchResults?.Count ?? 0);
                    }
                    // Summaries are treated as loaded for every item on this path, so the paging
                    // guard in LoadSearchAsync does not block the next page.
                    _productSummariesLoadedCount = SearchResults?.Count ?? 0;
                }
                // On the summary path this makes the item count exceed the summary count, which
                // blocks further pages until LoadProductSummariesAsync catches up.
                _searchItemsLoadedCount = SearchResults?.Count ?? 0;

                // The Facebook event is sent only when that SDK is initialised, and only with a
                // non-empty SearchTitle.
                if (_facebookService.IsInitialized)
                {
                    SendFacebookSearchResultsEvent();
                }
            }

            // Reached after a normal page load, and also when CriteriaUrl is empty and no fetch
            // was made.
            Status = SearchStatus.LoadedResults;
            _isLoading = false;
        }

        /// <summary>
        /// Attaches product summaries to loaded items that lack them, then passes that subset to
        /// the list. Returns at once while another load runs or when the catalogue-API flag makes
        /// summaries unnecessary.
        /// </summary>
        public async Task LoadProductSummariesAsync()
        {
            if (_isLoading || _featureService.IsFeatureActive("EpmPlpImplementationWithCatApiAsSource"))
            {
                return;
            }

            _isLoading = true;

            _searchItemsLoadedCount = SearchResults?.Count ?? 0;
            // Recounted from the items themselves rather than from the stored counter, so
            // summaries that failed earlier are requested again.
            _productSummariesLoadedCount = SearchResults?.Count(s => s.ProductSummary != null) ?? 0;

            var newCountToLoad = _searchItemsLoadedCount - _productSummariesLoadedCount;
            // A full page of pending items is handled in part: with search batch 60 and summary
            // batch 12, 60 pending items take 36 now; fewer than 60 pending, e.g. 20, are all
            // taken.
            var subSetCount = newCountToLoad >= _searchItemsBatchSize ? _productSummariesBatchSize * 3 : newCountToLoad;
            var searchItemsSubset = SearchResults?.Skip(_productSummariesLoadedCount).Take(subSetCount).ToList();
            if (searchItemsSubset != null && searchItemsSubset.Any())
            {
                // Fills ProductSummary on the matching items in SearchResults in place; on failure
                // nothing changes and the recount below stays the same.
                await GetProductSummariesAsync(searchItemsSubset);
                _productSummariesLoadedCount = SearchResults?.Count(s => s.ProductSummary != null) ?? 0;

                // The analytics events go out whenever any item in the list has a summary, not
                // only when this batch got one.
                if (_productSummariesLoadedCount > 0)
                {
                    SendSearchItemListToFirebase(searchItemsSubset, TotalResults.ToString());
                    SendEventToRealtimeIngressService(searchItemsSubset);
                }

                ProductListViewModel.IsSofaUrl = ShouldShowHorizontalFilter(CriteriaUrl);
                ProductListViewModel.UpdateBrandedState(false, SearchTitle, HeaderRecordCount);
                ProductListViewModel.UpdateUspBannerVisibility(searchItemsSubset);
                await ProductListViewModel.UpdateProductsAsync(searchItemsSubset, SearchResults?.Count ?? 0);
            }

            _productSummariesLoadedCount = SearchResults?.Count(s => s.ProductSummary != null) ?? 0;

            _isLoading = false;
        }

        /// <summary>
        /// Fetches one page for keyword or category searches only; every other type, a null or
        /// empty URL, or a failed service call returns null. With processSearchResults false, the
        /// page is requested at offset zero and the view model state is left untouched, apart from
        /// the redirect updates.
        /// </summary>
        public async Task<SearchResponse> GetSearchAsync(string criteriaUrl, SearchType searchType, bool processSearchResults = true,
            bool keywordOverride = false)
        {
            if (string.IsNullOrEmpty(criteriaUrl))
            {
                return null;
            }

            switch (searchType)
            {
                case SearchType.Category:
                case SearchType.Keyword:
                    // The offset is the number of items already held, so each call fetches the
                    // next page of _searchItemsBatchSize items.
                    var getSearchTask = _epmSearchService.GetSearchResultsAsync(criteriaUrl, searchType.ToString(), processSearchResults ? SearchResults?.Count ?? 0 : 0, _searchItemsBatchSize, null, searchType);
                    await TaskRunner.RunSafe(getSearchTask);
                    // RunSafe is awaited first so a faulted task can be checked here instead of
                    // throwing; a failed call falls through to the final return null.
                    if (getSearchTask.IsCompletedSuccessfully)
                    {
                        if (SearchResults == null & processSearchResults)
                        {
                            SearchResults = new List<SearchItem>();
                        }

                        // True only when no items were held before this page, i.e. the first page;
                        // the quick filters, SEO heading, title and single-item jump below run
                        // only then.
                        var loadedByClient = processSearchResults && (SearchResults?.Count ?? 0) <= 0;

                        if (getSearchTask?.Result is { } searchResponse)
                        {
                            // After a redirect, the new URL replaces the local, initial and
                            // current criteria URLs and the search type, so later paging and
                            // normalisation use it.
                            if (searchResponse is {HasRedirected: true})
                            {
                                criteriaUrl = searchResponse?.CriteriaUrl ?? string.Empty;
                                InitialUrl = searchResponse?.CriteriaUrl;
                                CriteriaUrl = searchResponse?.CriteriaUrl;
                                SearchType = searchResponse.SearchType;
                            }

                            // Turns the service filters into the screen's display shape;
                            // UpdateCriteriaUrl calls DenormaliseFilters to undo this before
                            // building a URL.
                            var (filters, sorting) = NormaliseFilters(searchResponse.Filters, searchResponse.Sorting, criteriaUrl);
                            searchResponse.Filters = filters;
                            searchResponse.Sorting = sorting;

                            // Items are appended, while filters, sorting and total count are
                            // replaced with this page's values.
                            if (processSearchResults)
                            {
                                SearchResponse = searchResponse;
                                SearchResults?.AddRange(SearchResponse.Items ?? new List<SearchItem>());
                                TotalResults = searchResponse.TotalResults;
                                SearchFilters = SearchResponse.Filters;
                                SearchSorting = SearchResponse.Sorting;

                                if (loadedByClient)
                                {
                                    List<QuickFilter> quickFilters;
                                    if (searchType == SearchType.Keyword)
                                    {
                                        // Example: keyword "123" with exactly one result whose
                                        // item number equals "123" under ItemCodeComparer opens
                                        // that product and returns a ProductDetail response, which
                                        // LoadSearchAsync turns into the LoadPid status.
                                        if (SearchResults?.Count == 1 && !string.IsNullOrEmpty(InitialKeyword) &&
                                            ItemCodeComparer.Default.Equals(InitialKeyword, SearchResults[0].ItemNumber))
                                        {
                                            var productSelectedMessage = new ProductSelectedMessage(
                                                itemNumber: SearchResults[0].ItemNumber,
                                                sourceContext: SourceContextType.Mosaic,
                                                searchType: SearchType.ProductDetail);
                                            _messengerHub.PublishAsync(productSelectedMessage);
                                            return new SearchResponse
                                            {
                                                SearchType = SearchType.ProductDetail
                                            };
                                        }
                                    }

                                    // Uses the CriteriaUrl property, which a redirect above may
                                    // already have changed.
                                    if (!string.IsNullOrEmpty(CriteriaUrl))
                                    {
                                        _seoHeading = await _epmSearchService.GetSEOHeadingResponseAsync(CriteriaUrl, InitialUrl);
                                    }

                                    // The list is always passed to the product list, so an empty
                                    // list is sent when the feature or app setting is off or the
                                    // banner has no containers.
                                    quickFilters = new List<QuickFilter>();
                                    if (_featureService.IsFeatureActive("SearchBanners") && _appValueProvider.ShowConfigurableQuickFilters)
                                    {
                                        if (searchResponse.SearchBanner?.Containers?.Count > 0)
                                        {
                                            // First choice: "roundels" region components that have
                                            // text, carrying their image; the "{{SiteUrl}}"
                                            // placeholder in each link is replaced with the site
                                            // base URL.
                                            quickFilters.AddRange(from container in searchResponse.SearchBanner
                                                    ?.Containers
                                                from region in container.Regions
                                                where region.Type.Equals("roundels", StringComparison.OrdinalIgnoreCase)
                                                from component in region.Content.Components
                                                where !string.IsNullOrEmpty(component.Text)
                                                select new QuickFilter
                                                {
                                                    Title = component.Text,
                                                    FilterUrl = component.Url.Replace("{{SiteUrl}}", SiteUrl),
                                                    ImageUrl = component.Image
                                                }
                                            );
                                            // Fallback when no roundel has text: the accessibility
                                            // text is used as the title and the image is dropped,
                                            // so these show as text-only filters.
                                            if (quickFilters.Count == 0)
                                            {
                                                quickFilters.AddRange(from container in searchResponse.SearchBanner
                                                        ?.Containers
                                                    from region in container.Regions
                                                    where region.Type.Equals("roundels", StringComparison.OrdinalIgnoreCase)
                                                    from component in region.Content.Components
                                                    where !string.IsNullOrEmpty(component.AccessibilityText)
                                                    select new QuickFilter
                                                    {
                                                        Title = component.AccessibilityText,
                                                        FilterUrl = component.Url.Replace("{{SiteUrl}}", SiteUrl),
                                                        ImageUrl = string.Empty
                                                    }
                                                );
                                            }

                                            // Last fallback: every "chips" component, with no
                                            // filter on empty text.
                                            if (quickFilters.Count == 0)
                                            {
                                                quickFilters.AddRange(from container in searchResponse.SearchBanner?.Containers
                                                    from region in container.Regions
                                                    where region.Type.Equals("chips", StringComparison.OrdinalIgnoreCase)
                                                    from component in region.Content.Components
                                                    select new QuickFilter
                                                    {
                                                        Title = component.Text,
                                                        FilterUrl = component.Url.Replace("{{SiteUrl}}", SiteUrl),
                                                        ImageUrl = component.Image
                                                    });
                                            }
                                        }
                                    }

                                    // Runs after the quick filters because SetSearchTitle relies
                                    // on _seoHeading, which was just fetched.
                                    ProductListViewModel.UpdateQuickFilters(quickFilters);
                                    SetSearchTitle();
                                }
                            }

                            return searchResponse;
                        }
                        // Reached when the task succeeded but produced a null response.
                        return null;
                    }
                    break;
                case SearchType.Sales:
                case SearchType.SaleRoot:
                case SearchType.SaleTheme:
                case SearchType.Clearance:
                case SearchType.ClearanceRoot:
                case SearchType.ClearanceTheme:
                case SearchType.ProductDetail:
                case SearchType.SaleEvent:
                case SearchType.SaleEventRoot:
                case SearchType.SaleEventTheme:
                case SearchType.FashionHub:
                case SearchType.FashionHubTheme:
                case SearchType.Undefined:
                default:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Requests summaries for the given items in groups of _productSummariesBatchSize and
        /// stores each returned summary on the matching item in SearchResults.
        /// </summary>
        public async Task GetProductSummariesAsync(List<SearchItem> searchItems)
        {
            var getProductSummariesTask = _epmProductSummaryService.GetProductSummariesForSearchItemsAsync(searchItems, _productSummariesBatchSize);
            await TaskRunner.RunSafe(getProductSummariesTask);

            if (getProductSummariesTask.IsCompletedSuccessfully)
            {
                {
                    foreach (var productSummary in getProductSummariesTask.Result)
                    {
                        // Items match on ItemCodeComparer; suit items also match under
                        // FuzzyItemCodeComparer. A summary with no matching item is ignored, and
                        // only the first match receives it.
                        var searchItem = _searchResults?.FirstOrDefault(s =>
                            ItemCodeComparer.Default.Equals(s.ItemNumber, productSummary?.ItemNumber) ||
                            s.Type == SearchItemType.Suit && FuzzyItemCodeComparer.Default.Equals(s.ItemNumber, productSummary?.ItemNumber));
                        if (searchItem != null)
                        {
                            searchItem.ProductSummary = productSummary;
                            searchItem.SearchType = SearchType;
                        }
                    }

                    // The list instance is unchanged, so the change notification is raised by hand
                    // for bindings to refresh.
                    Raise(nameof(SearchResults));
                }
            }
        }

        /// <summary>
        /// Applies the current filters and sorting to CriteriaUrl, clears the results and both
        /// counters, and loads the first page with its summaries.
        /// </summary>
        public async Task UpdateCriteriaAsync()
        {
            CriteriaUrl = UpdateCriteriaUrl(CriteriaUrl, SearchFilters, SearchSorting);
            SearchResults?.Clear();
            _searchItemsLoadedCount = 0;
            _productSummariesLoadedCount = 0;
            Status = SearchStatus.Loading;
            await LoadMoreItems();
        }

        public string UpdateCriteriaUrl(string criteriaUrl, List<Filter> searchFilters = null, Sorting searchSorting = null)
        {
            // The fragment, page markers and spaces are normalised first, so the early return
            // below still yields a clean page-one URL.
            criteriaUrl = criteriaUrl?.Split("#")[0];
            criteriaUrl = criteriaUrl?.Split("&p=")[0];
            criteriaUrl = criteriaUrl?.Split("?p=")[0];
            criteriaUrl = criteriaUrl?.Replace(" ", "%20");

            // Only the base is kept: for keyword, everything before the first '&'
            // ("...search?w=dress"); for category, everything before the query string.
            if (SearchType == SearchType.Keyword)
                criteriaUrl = criteriaUrl?.Split("&")[0];
            else if (SearchType == SearchType.Category)
                criteriaUrl = criteriaUrl?.Split("?")[0];

            // With no filters and no sorting there is nothing to add, so the stripped base URL is
            // returned.
            if (string.IsNullOrEmpty(criteriaUrl) || searchFilters == null && searchSorting == null)
                return criteriaUrl;

            // Category URLs use the "/f/" path format when the taxonomy feature is on or the URL
            // already contains "/f/"; keyword URLs always use the format below.
            if(NewTaxonomyEnabled || (criteriaUrl).Contains("/f/", StringComparison.OrdinalIgnoreCase))
            {
                if (SearchType == SearchType.Category)
                {
                    return UpdateCriteriaUrlForNewTaxonomy(criteriaUrl, searchFilters, searchSorting);
                }
            }
            
            // DenormaliseFilters works on clones of the lists, so its RemoveAll and Insert calls
            // do not reorder the lists the screen is bound to.
            var (filters, sorting) = DenormaliseFilters(searchFilters?.Clone() ?? SearchFilters?.Clone(), searchSorting ?? SearchSorting?.Clone());
            searchFilters = filters;
            searchSorting = sorting;

            criteriaUrl = criteriaUrl?.Replace(" ", "%20");

            var urlHasAudienceSegment = false;

            // Only the "0-seasonshack" segment is remembered and re-added at the start of the
            // filter path; any other audience segment is removed for good.
            if (_bloomreachAudienceRegex.IsMatch(criteriaUrl ?? string.Empty))
            {
                if (criteriaUrl.Contains("0-seasonshack", StringComparison.OrdinalIgnoreCase))
                {
                    urlHasAudienceSegment = true;
                }
                criteriaUrl = _bloomreachAudienceRegex.Replace(criteriaUrl ?? string.Empty, "");
            }

            var filterPath = new StringBuilder();
            var sortPath = new StringBuilder();
            
            // True when any option in any filter is selected; together with the price check it
            // decides separators, prefixes and the "-0" trim below.
            var filterSelected = searchFilters?.SelectMany(x => x.Options ?? new List<FilterOption>()).Any(y => y.Selected) ?? false;
            // A range counts as selected only when a chosen bound differs from the filter's own
            // bound, e.g. min 0, max 200 with selected max 100.
            var priceFilterSelected = searchFilters?.Any(f => f.Type == FilterType.Range && (f.SelectedMin.HasValue && f.SelectedMin != f.Min || f.SelectedMax.HasValue && f.SelectedMax != f.Max)) ?? false;

            string filterSeparator = null,
                filterPrefix = null,
                divider = null,
                sortPrefix = null,
                sortDivider = null,
                rangeFilter = null;

            // Any previous filter, sort and range query parts are cut off so they are not repeated
            // when rebuilt.
            if (SearchType == SearchType.Keyword)
            {
                criteriaUrl = criteriaUrl?.Split("&af=")[0];
                criteriaUrl = criteriaUrl?.Split("&isort=")[0];
                criteriaUrl = criteriaUrl?.Split("&range=")[0];
            }
            else
            {
                // The URL must be absolute here; new Uri throws on an empty or relative string.
                var uri = new Uri(criteriaUrl ?? string.Empty);
                var uriSegments = uri.Segments.ToList();
                var selection = uriSegments.Skip(uriSegments.FindIndex(s => s.Contains("shop", StringComparison.OrdinalIgnoreCase)) + 2).Take(1).FirstOrDefault();
                
                criteriaUrl = !string.IsNullOrEmpty(selection) ? criteriaUrl?.Replace($"/{selection}", "") : criteriaUrl;
            }

            // The trailing "-0" marker is removed once any filter is selected.
            if (filterSelected || priceFilterSelected)
            {
                criteriaUrl = criteriaUrl?.TrimEnd("-0");
            }

            // Keyword filters go in as "&af=" plus "%20"-separated name:value pairs; category
            // filters go in as "/" plus "-"-separated name-value pairs.
            filterSeparator = SearchType == SearchType.Keyword ? "&af=" : "/";
            filterPrefix = SearchType == SearchType.Keyword ? "%20" : "-";
            divider = SearchType == SearchType.Keyword ? ":" : "-";
            rangeFilter = null;
            // The saved audience segment is written first so it stays at the start of the rebuilt
            // filter path.
            if (urlHasAudienceSegment)
            {
                filterPath.Append("0-seasonshack");
            }

            foreach (var filter in searchFilters ?? new List<Filter>())
            {
                switch (filter.Type)
                {
                    case FilterType.Category:
                    case FilterType.Choice:
                        foreach (var option in filter.Options ?? new List<FilterOption>())
                        {
                            if (option?.Selected == true)
                            {
                                filterPath.Append($"{filterPrefix}{filter.Name}{divider}{option.Value}");
                            }
                        }
                        break;
                    case FilterType.Range:
                        var min = filter.Min;
                        var max = filter.Max;

                        var selectedMin = filter.SelectedMin;
                        var selectedMax = filter.SelectedMax;

                        // Any existing price range in the URL is removed, even if no new range is
                        // written below.
                        if (_priceFilterRegex.IsMatch(criteriaUrl ?? string.Empty))
                        {
                            criteriaUrl = _priceFilterRegex.Replace(criteriaUrl ?? string.Empty, "");
                        }

                        if ((selectedMin == null || selectedMin == min) && (selectedMax == null || selectedMax == max))
                        {
                            break;
                        }

                        // Two zeros are appended to the number's text, so a selected min of 10 and
                        // max of 50 give "1000" and "5000"; a min of zero or less is written as
                        // "0".
                        var newMinValue = selectedMin > 0 ? $"{selectedMin}00" : "0";
                        var newMaxValue = $"{selectedMax}00";

                        // Keyword searches get "&range=price[1000,5000]" appended at the very end;
                        // category URLs get "-minprice-1000-maxprice-5000" inside the filter path.
                        if (SearchType == SearchType.Keyword)
                        {
                            rangeFilter = $"&range=price[{newMinValue},{newMaxValue}]";
                        }
                        else
                        {
                            filterPath.Append($"{filterPrefix}minprice{divider}{newMinValue}{filterPrefix}maxprice{divider}{newMaxValue}");
                        }
                        break;
                }
            }

            // Keyword sorting becomes "&isort=value"; category sorting becomes "/isort-value" on
            // its own or "-isort-value" after filters.
            sortDivider = SearchType == SearchType.Keyword ? "&" : "/";
            sortPrefix = SearchType == SearchType.Keyword ? "&" : "-";
            divider = SearchType == SearchType.Keyword ? "=" : "-";

            var sortOptions = searchSorting?.Options;
            // List.Reverse reorders the options list in place, so the options of the Sorting
            // object passed in change order.
            sortOptions?.Reverse();
            foreach (var option in sortOptions ?? new List<SortOption>())
            {
                // When "score" is selected no isort part is written, so the URL keeps the service
                // default order.
                if (searchSorting?.Selected.Equals("score",StringComparison.OrdinalIgnoreCase) == true) continue;

                if (!option.Value.Equals(searchSorting?.Selected, StringComparison.OrdinalIgnoreCase)) continue;

                if (filterSelected || priceFilterSelected)
                {
                    filterPath.Append($"{sortPrefix}isort{divider}{option.Value}");
                }
                else
                {
                    filterPath.Append($"{sortDivider}isort{divider}{option.Value}");
                }
            }

            // The trailing slash is dropped so the separator chosen below is the only one between
            // the base and the filter path.
            var criteria = criteriaUrl?.TrimEnd('/');
            if (filterPath.Length > 0)
            {
                // Operator precedence makes this filterSelected || (priceFilterSelected && not
                // keyword): a keyword search with only a price range has an empty filter path
                // apart from any sort, so the sort separator is used.
                var prefix = filterSelected || priceFilterSelected && SearchType != SearchType.Keyword ? filterSeparator : sortDivider;
                criteria +=
                    $"{prefix}{filterPath.ToString()?.TrimStart(filterSeparator)?.TrimStart(sortDivider)?.TrimStart(filterPrefix)}";
            }

            // The keyword range part goes after everything else, e.g.
            // "...search?w=dress&af=colour:red&range=price[1000,5000]".
            if (!string.IsNullOrWhiteSpace(rangeFilter))
            {
                criteria += rangeFilter;
            }
            return criteria;
        }
        
        private string UpdateCriteriaUrlForNewTaxonomy(string criteriaUrl, List<Filter> searchFilters = null, Sorting searchSorting = null)
        {
            var (filters, sorting) = DenormaliseFilters(searchFilters?.Clone() ?? SearchFilters?.Clone(), searchSorting ?? SearchSorting?.Clone());
            searchFilters = filters;
            searchSorting = sorting;

            if (_bloomreachAudienceRegex.IsMatch(criteriaUrl ?? string.Empty))
            {
                criteriaUrl = _bloomreachAudienceRegex.Replace(criteriaUrl ?? string.Empty, "");
            }
            
            var filterPath = new StringBuilder();
            var filterSelected = searchFilters?.SelectMany(x => x.Options ?? new List<FilterOption>()).Any(y => y.Selected) ?? false;
            var priceFilterSelected = searchFilters?.Any(f => f.Type == FilterType.Range && (f.SelectedMin.HasValue && f.SelectedMin != f.Min || f.SelectedMax.HasValue && f.SelectedMax != f.Max)) ?? false;

            
            // Everything from "/f/" onward is the old selection, so only the part before it is
            // kept as the base.
            criteriaUrl = criteriaUrl?.Split("/f/")[0];


            if (filterSelected || priceFilterSelected)
            {
                criteriaUrl = criteriaUrl?.TrimEnd("-0");
            }
            
            // Unlike UpdateCriteriaUrl, any audience segment stripped above is not re-added to the
            // path.
            foreach (var filter in searchFilters ?? new List<Filter>())
            {
                switch (filter.Type)
                {
                    case FilterType.Category:
                    case FilterType.Choice:
                        // The first selected option of a filter writes "-name-value" and later
                        // ones write "~value", so red and blue in colour give "-colour-red~blue".
                        var estable = true;
                        foreach (var option in filter.Options ?? new List<FilterOption>())
                        {
                            if (option?.Selected == true)
                            {
                                if (estable)
                                {
                                    //first instance of filter category needs dash.
                                    //first linked filter in a category needs prefix dash. subsequent any instance of the category e.g. Colour needs no dash and a tilde ~ to designate it's the same category. 
                                    filterPath.Append($"-{filter.Name}-{option.Value}");
                                    estable = false;
                                }
                                else                             
                                {
                                    filterPath.Append($"~{option.Value}");
                                }
                            }
                        }
                        break;
                    case FilterType.Range:
                        var min = filter.Min;
                        var max = filter.Max;

                        var selectedMin = filter.SelectedMin;
                        var selectedMax = filter.SelectedMax;

                        if (_priceFilterRegex.IsMatch(criteriaUrl))
                        {
                            criteriaUrl = _priceFilterRegex.Replace(criteriaUrl, "");
                        }

                        if ((selectedMin == null || selectedMin == min) && (selectedMax == null || selectedMax == max))
                        {
                            break;
                        }

                        var newMinValue = selectedMin > 0 ? $"{selectedMin}00" : "0";
                        var newMaxValue = $"{selectedMax}00";
                        
                        // Same two-zero scaling as in UpdateCriteriaUrl, e.g. max 50 becomes
                        // "5000".
                        filterPath.Append($"-minprice-{newMinValue}-maxprice-{newMaxValue}");
                  
                        break;
                }
            }

            var sortOptions = searchSorting?.Options;
            sortOptions?.Reverse();
            // With filters the sort is appended as "-isort-value"; without them it starts its own
            // "/f/" section.
            foreach (var option in sortOptions ?? new List<SortOption>())
            {
                if (searchSorting?.Selected.Equals("score",StringComparison.OrdinalIgnoreCase) == true) continue;

                if (!option.Value.Equals(searchSorting?.Selected, StringComparison.OrdinalIgnoreCase)) continue;

                if (filterSelected || priceFilterSelected)
                {
                    filterPath.Append($"-isort-{option.Value}");
                }
                else
                {
                    filterPath.Append($"/f/isort-{option.Value}");
                }
            }

            var criteria = criteriaUrl;
            if (filterPath.Length > 0)
            {
                // Both branches give "/f/", and the leading "/f/" or "-" is stripped from the path
                // so the prefix is written only once.
                var prefix = (filterSelected || priceFilterSelected) ? "/f/" : "/f/";
                criteria +=
                    $"{prefix}{filterPath.ToString()?.TrimStart("/f/")?.TrimStart("/f/")?.TrimStart("-")}";
            }
          
            return criteria;
        }

        /// <summary>
        /// Reshapes service filters for display: filters already fixed by name/value pairs in the
        /// "/shop/" URL segment are removed, each category option becomes its own filter, and on
        /// horizontal-filter URLs the sort options are added as an "isort" choice filter.
        /// </summary>
        public (List<Filter>, Sorting) NormaliseFilters(List<Filter> filters, Sorting sorting, string criteriaUrl)
        {
            criteriaUrl = criteriaUrl?.TrimEnd("-0");
            var breadcrumbs = new List<(string, string)>();
            if (_categoryUrlSegmentRegex.IsMatch(criteriaUrl))
            {
                var categories = (_categoryUrlSegmentRegex.Match(criteriaUrl))?.Value.Split("-");
                if(categories is { } categoryPairs && categoryPairs.Length % 2 == 0)
                {
                    for (var i = 0; i < categoryPairs.Length; i++)
                    {
                        breadcrumbs.Add((categoryPairs[i], categoryPairs[++i]));
                    }
                }
            }

            foreach (var element in breadcrumbs)
            {
                filters?.RemoveAll(f => f.Name == element.Item1);
            }

            // Each multi-option category filter keeps its first option and is cloned once for each
            // other option, with DisplayName set to the option's name.
            var categoryFilters = filters?.Where(f => f.Type == FilterType.Category).ToList() ?? new List<Filter>();
            if (categoryFilters?.Count > 0)
            {                
                //Remove all but the first option
                var extraCategories = new List<Filter>();
                // The order is rebuilt: each filter's extra clones go to the end while the filter
                // itself goes to the front, so C1{o1,o2} then C2{p1} becomes [C2(p1), C1(o1),
                // C1(o2)].
                foreach(var filter in categoryFilters)
                { 
                    if(filter.Options?.Count > 1)
                    {
                        var option1 = filter.Options[0];
                        filter.DisplayName = option1.Name;
                        foreach (var option in filter.Options.Skip(1))
                        {
                            var newOption = option.Clone();
                            var newFilter = filter.Clone();

                            newFilter.Options?.Clear();
                            newFilter.Options?.Add(newOption);
                            newFilter.DisplayName = newOption.Name;
                            extraCategories.Add(newFilter);
                        }

                        // A category filter with no options is dropped, because the RemoveAll
                        // below removes it and it was never added to the rebuilt list.
                        filter.Options.Clear();
                        filter.Options.Add(option1);
                        extraCategories.Insert(0, filter);
                    }
                    else if(filter.Options?.Count > 0)
                    {
                        var option1 = filter.Options[0];
                        filter.DisplayName = option1.Name;
                        extraCategories.Insert(0, filter);
                    }
                }

                //Remove all category filters from full list and add back the filtered categories.
                filters?.RemoveAll(f => f.Type == FilterType.Category);
                // The rebuilt category filters go before every other filter, which
                // GetNumberOfStockFilters relies on when placing the sort filter.
                filters?.InsertRange(0, extraCategories);            
            }

            // Any existing "isort" filter is replaced, so normalising the same response twice does
            // not add a second one.
            if (ShouldShowHorizontalFilter(criteriaUrl))
            {
                filters?.RemoveAll(filter => string.Equals(filter.Name, "isort", StringComparison.OrdinalIgnoreCase));

                // An option shows as selected only when it equals sorting.Selected and is either
                // not the first option or was picked by the user, so the default first sort does
                // not look like an active choice.
                var sortFilter = new Filter
                {
                    Name = "isort",
                    DisplayName = _translationProvider.Translate("Sort By"),
                    Type = FilterType.Choice,
                    Options = sorting?.Options.ConvertAll(
                        sortOption => new FilterOption
                        {
                            Value = sortOption.Value,
                            Name = sortOption.Name,
                            Selected = sorting.Selected.Equals(sortOption.Value, StringComparison.OrdinalIgnoreCase) &&
                                       (!sorting.Selected.Equals(sorting.Options[0]?.Value) || SortIsUserSelected)
                        })
                };

                // GetNumberOfStockFilters counts the category filters in the list being normalised.
                filters?.Insert(GetNumberOfStockFilters(filters), sortFilter);
            }

            return (filters, sorting);
        }

        /// <summary>
        /// Reverses NormaliseFilters before a URL is built: all category options merge into one
        /// clone of the first category filter placed at index 0, and the "isort" choice filter is
        /// removed after its selected option is copied into sorting.Selected.
        /// </summary>
        public (List<Filter>, Sorting) DenormaliseFilters(List<Filter> filters, Sorting sorting)
        {
            var categoryFilters = filters?.Where(f => f.Type == FilterType.Category).ToList() ?? new List<Filter>();
            if (categoryFilters?.Count > 0)
            {
                // The merged options keep the order of the category filters in the list, and the
                // merged filter takes the first filter's other properties.
                var featCategory = categoryFilters[0].Clone();
                featCategory.DisplayName = "Feat";
                var featOptions = new List<FilterOption>();
                foreach (var category in categoryFilters)
                {
                    if (category.Options?.Count > 0)
                    {
                        featOptions.AddRange(category.Options);
                    }
                }

                featCategory.Options = featOptions;
            
                filters?.RemoveAll(f => f.Type == FilterType.Category);            
                filters?.Insert(0, featCategory);
            }

            // Uses the current CriteriaUrl, not a parameter, to decide whether an "isort" filter
            // was added during normalisation.
            if (ShouldShowHorizontalFilter(CriteriaUrl))
            {
                //We need to remove it since we add it again in normalizer as part of EPM.
                var reversedSortFilter = filters?.Find(f => f.Name.Equals("isort", StringComparison.OrdinalIgnoreCase));
                if (reversedSortFilter != null)
                {
                    // With no selected option the selected sort becomes an empty string, which
                    // matches no option, so UpdateCriteriaUrl writes no isort part.
                    sorting.Selected = reversedSortFilter.Options?.FirstOrDefault(fo => fo.Selected)?.Value ?? string.Empty;
                    filters?.Remove(reversedSortFilter);
                }
            }

            return (filters, sorting);
        }

        /// <summary>
        /// Picks the title by precedence: empty for no results, "Sofas" when every item is a sofa,
        /// then keyword, sale event, clearance and sale titles, then the argument, SEO heading,
        /// initial keyword, department name and response title.
        /// </summary>
        private void SetSearchTitle(string title = null)
        {
            // Only an empty list gives an empty title; a null list falls through to the later
            // checks.
            if (SearchResults?.Count == 0)
            {
                SearchTitle = string.Empty;
            }
            else if (SearchResults != null && SearchResults.All(s => s.Type == SearchItemType.Sofa))
            {
                SearchTitle = "Sofas";
            }
            else if (SearchType.IsKeyword())
            {
                // The response title wins over the typed keyword; the result is title-cased, "%20"
                // becomes a space and a leading '/' is removed.
                var title2 = _stringFormatProvider.ToTitleCase(_searchResponse?.Title.NotNullOrEmpty() == true ? _searchResponse.Title : InitialKeyword.NotNullOrEmpty() == true ? InitialKeyword : string.Empty);
                SearchTitle = title2.Replace("%20", " ");
                SearchTitle = SearchTitle.TrimStart('/');                
            }
            else if (SearchType.IsSaleEvent() && !string.IsNullOrEmpty(_adminService.SaleEventBrandingName))
            {
                SearchTitle = _adminService.SaleEventBrandingName ?? string.Empty;
            }
            else if (SearchType.IsClearance())
            {
                SearchTitle = "Clearance";
            }
            else if (SearchType.IsSale())
            {
                SearchTitle = "Sale";
            }
            else if (!string.IsNullOrWhiteSpace(title))
            {
                SearchTitle = title;
            }
            else if (!string.IsNullOrWhiteSpace(_seoHeading))
            {
                SearchTitle = _seoHeading;
            }
            else if (!string.IsNullOrEmpty(InitialKeyword))
            {
                SearchTitle = InitialKeyword;
            }
            else if (!string.IsNullOrWhiteSpace(InitialDepartment?.Name))
            {
                SearchTitle = InitialDepartment?.Name ?? "Products Available";
            }
            else
            {
                SearchTitle = SearchResponse?.Title ?? "Products Available";
            }

            // A title made only of asterisks, e.g. "***", is shown as the translated "Shop All".
            if (SearchTitle.Contains('*') && SearchTitle.Distinct().Count() == 1)
            {
                SearchTitle = _translationProvider.Translate("Shop All");
            }
        }

        /// <summary>
        /// Replaces the criteria with the quick filter's URL and reloads from scratch. Filters and
        /// sorting are cleared first, so the rebuild in LoadSearchAsync only strips page and
        /// fragment parts.
        /// </summary>
        public async Task QuickFilterSelected(QuickFilter quickFilter, bool shouldShowQuickFilterImage)
        {
            CriteriaUrl = quickFilter.FilterUrl;
            // Any link containing "/search?w=" is handled as a keyword search; any other link as a
            // category.
            SearchType = quickFilter.FilterUrl.Contains("/search?w=", StringComparison.OrdinalIgnoreCase)
                ? SearchType.Keyword
                : SearchType.Category;
            SearchFilters = null;
            SearchSorting = null;
            await LoadSearchAsync(true);
            await LoadProductSummariesAsync();
            SendSearchBannerFirebaseEvent(quickFilter.Title, !string.IsNullOrEmpty(quickFilter.ImageUrl),
                shouldShowQuickFilterImage);
        }

        /// <summary>
        /// True when the URL contains, as a plain substring, any URL from any configured horizontal
        /// filter entry; a null URL, missing config or entries without URLs give false.
        /// </summary>
        public bool ShouldShowHorizontalFilter(string currentUrl)
        {
            if (currentUrl == null)
            {
                return false;
            }

            var featureConfigs = _appValueProvider.EnrichedPlpFiltering;

            return featureConfigs?.SearchCategoryHorizontalFilterConfigs?.Any(
                configs =>
                {
                    var searchCategoryHorizontalFilterUrls = configs.SearchCategoryHorizontalFilterUrls;
                    if (searchCategoryHorizontalFilterUrls == null)
                    {
                        return false ;
                    }

                    return searchCategoryHorizontalFilterUrls.Any(x => currentUrl.Contains(x));
                }) ?? false;
        }        

        /// <summary>
        /// Only the theme-level sale and clearance types count here, not Sales, SaleRoot, Clearance
        /// or ClearanceRoot.
        /// </summary>
        public bool IsSaleClearance()
        {
            return SearchType == SearchType.SaleTheme || SearchType == SearchType.ClearanceTheme;
        }

        public bool IsSaleEvent()
        {
            return SearchType.IsSaleEvent();
        }

        /// <summary>
        /// Counts category-type filters in the list given, or in SearchFilters when none is given;
        /// NormaliseFilters uses the count as the insert index for the sort filter, just after the
        /// category filters.
        /// </summary>
        private int GetNumberOfStockFilters(List<Filter> filters = null)
        {
            var numberOfStockFilters = 0;
            if (filters != null || SearchFilters != null)
            {
                foreach (Filter filter in filters ?? SearchFilters ?? new List<Filter>())
                {
                    if (filter.Type == FilterType.Category)
                    {
                        numberOfStockFilters++;
                    }
                }
            }
            return numberOfStockFilters;
        }

        /// <summary>
        /// Reports the current criteria URL as the page location; an unset URL is sent as an empty
        /// string.
        /// </summary>
        public void SendScreenViewEvent()
        {
            var analyticsParams = new Dictionary<string, string> { { "page_location", _criteriaUrl ?? string.Empty } };
            _messengerHub.PublishAsync(new AnalyticsMessage("PLP", analyticsParams));
        }

        /// <summary>
        /// The pill is reported as "visual" only when it has an image and images are being shown;
        /// in every other case it is "text".
        /// </summary>
        public void SendSearchBannerFirebaseEvent(string filterName, bool hasQuickfilterImage, bool shouldShowQuickFilterImage)
        {
            var firebaseEventParams = new Dictionary<object, object>
            {
                { "search_pill_name", filterName }
            };

            if (hasQuickfilterImage && shouldShowQuickFilterImage)
            {
                firebaseEventParams.Add("search_pill_type", "visual");
            }
            else
            {
                firebaseEventParams.Add("search_pill_type", "text");
            }

            _analytics.SendEventToFirebase(_firebaseStrings.Search, firebaseEventParams);
        }

        /// <summary>
        /// Skipped when the title is null or empty.
        /// </summary>
        public void SendFacebookSearchResultsEvent()
        {
            if (!string.IsNullOrEmpty(SearchTitle))
            {
                var eventParameters = GetFacebookSearchResultsEventData();
                _facebookService.SendEvent("fb_mobile_search", eventParameters);
            }
        }

        /// <summary>
        /// International app configs get "INT_SearchResult" and all others, including a missing
        /// config, get "UK_SearchResult".
        /// </summary>
        private IReadOnlyDictionary<string, object> GetFacebookSearchResultsEventData()
        {
            var fbEventType = _clientSession.AppConfig?.IsInternational ?? false
                // ReSharper disable once StringLiteralTypo
                ? "INT_SearchResult"
                // ReSharper disable once StringLiteralTypo
                : "UK_SearchResult";

            return new Dictionary<string, object>
            {
                // ReSharper disable once StringLiteralTypo
                { "fb_content_type", "product_group" },
                { "category_type", SearchTitle },
                { "fb_currency", _clientSession.ContentConfig.Currency.Code ?? string.Empty },
                { "type", fbEventType }
            };
        }

        /// <summary>
        /// Sends a view-item-list event for one batch; totalResults is the overall total as text,
        /// not the batch size.
        /// </summary>
        private void SendSearchItemListToFirebase(List<SearchItem> items, string totalResults)
        {
            var firebaseParams = new Dictionary<object, object>
            {
                { "search_results_count", totalResults ?? "0" }
            };

            if (SearchType == SearchType.Keyword)
            {
                firebaseParams.Add(_firebaseStrings.SearchTerm, _searchTitle ?? string.Empty);
                firebaseParams.Add(_firebaseStrings.ListName, _searchTitle ?? string.Empty);
            }
            else
            {
                firebaseParams.Add(_firebaseStrings.ListName, _searchTitle ?? string.Empty);
            }

            // A manual audience value of "Z" in any letter case is reported as "unclassified";
            // when the cookie value is absent, the parameter is left out.
            var audienceSegment = _clientSession.AppCookies?.GetManualAudienceSegmentKeyValue("PS1");
            if (audienceSegment != null)
            {
                audienceSegment = string.Equals(audienceSegment, "Z", StringComparison.OrdinalIgnoreCase) ? "unclassified" : audienceSegment;
                firebaseParams.Add("segmented_ranking", audienceSegment);
            }

            // An aspect ratio of exactly 0.75 is reported as "3:4"; any other value as "2:3".
            firebaseParams.Add("image_ratio", _appValueProvider.ImageAspectRatio == 0.75 ? "3:4" : "2:3");

            // Only the department code "ss", in any letter case, adds the client parameter.
            if(InitialDepartment?.DepartmentCode?.Equals("ss", StringComparison.OrdinalIgnoreCase) is true)
            {
                firebaseParams.Add("client", "seasons");
            }

            _analytics.SendEventToFirebase(_firebaseStrings.ViewItemList, "PLP Items", items, firebaseParams);
        }

        /// <summary>
        /// Sends the item numbers of one batch as a "view_items" event; an empty or null batch
        /// sends nothing.
        /// </summary>
        private void SendEventToRealtimeIngressService(List<SearchItem> items)
        {
            if(items == null || !items.Any())
            {
                return;
            }

            // A null item number is sent as an empty string so the list keeps one entry per item.
            var itemNumbers = items.Select(item => item.ItemNumber ?? string.Empty).ToList();
            _realtimeIngressService.TrackEventAsync("view_items", itemNumbers).FireAndForget();
        }
    }
}
