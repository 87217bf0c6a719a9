/*
 * Fetches catalogue data for the app (configuration, CMS content, navigation, item details, search
 * results, sale and clearance setup, reviews and sizing guides) and maps each response onto a
 * model. Most methods build a path relative to the base address set by ResetService and call the
 * local GetAsync. That method adds device and content-version query parameters from the client
 * session, then passes the request to the shared request handler. Some calls are routed instead to
 * lazily resolved EPM services when a feature flag is active. Sale event search uses a separate
 * search service and a mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TelmeZo.Configuration;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.Models.SBChairs;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Epm;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using HttpMethod = System.Net.Http.HttpMethod;
using AlmeTix.Shared.Services;
using SaleEventSearchService = AlmeTix.Shared.SaleEvent.Search.ISearchService;
using SaleEventSearchMappingService = AlmeTix.Shared.SaleEvent.Search.ISearchMappingService;

namespace TelmeZo.Services
{
    public class CatalogueService : BaseService, ICatalogueService, ITPCatalogueProvider
    {
        private const string ApiVersion = "v3";
        /// <summary>
        /// Matches codes made of an E or G in either case, then "00", one to ten digits, a
        /// lowercase "s" and one or two digits, such as "G001234s5". Item codes that match always
        /// stay on the catalogue endpoint in GetContentFromItemCodeAsync.
        /// </summary>
        private const string _giftCardRegex = "^[EeGg]00[0-9]{1,10}[s][0-9]{1,2}$";

        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IDeviceDetail _deviceDetail;
        private readonly ILoggingProvider _loggingProvider;
        private readonly Lazy<IClientSession> _clientSession;
        private readonly IAppValueProvider _valueProvider;
        private readonly SaleEventSearchService _searchService;
        private readonly SaleEventSearchMappingService _searchMappingService;
        /// <summary>
        /// These services are resolved from the global container on first use rather than at
        /// construction. They therefore only need to be registered by the time a flagged code path
        /// first touches them.
        /// </summary>
        private readonly Lazy<IEpmProductService> _epmProductService = new Lazy<IEpmProductService>(() => Ioc.Default.GetRequiredService<IEpmProductService>());
        private readonly Lazy<IEpmSearchService> _epmSearchService = new Lazy<IEpmSearchService>(() => Ioc.Default.GetRequiredService<IEpmSearchService>());
        private readonly Lazy<IEpmNavigationService> _epmNavigationService = new Lazy<IEpmNavigationService>(() => Ioc.Default.GetRequiredService<IEpmNavigationService>());
        private readonly Lazy<IFeatureService> _featureService = new Lazy<IFeatureService>(() => Ioc.Default.GetRequiredService<IFeatureService>());

        public CatalogueService(IApiRequestHandler apiRequestHandler, IDateTimeProvider dateTimeProvider, IDeviceDetail deviceDetail, ILoggingProvider loggingProvider, Lazy<IClientSession> clientSession, SaleEventSearchService searchService, SaleEventSearchMappingService searchMappingService, IAppValueProvider valueProvider) : base(apiRequestHandler)
        {
            _dateTimeProvider = dateTimeProvider;
            _deviceDetail = deviceDetail;
            _loggingProvider = loggingProvider;
            _clientSession = clientSession;
            _searchService = searchService;
            _searchMappingService = searchMappingService;
            _valueProvider = valueProvider;
        }

        public Uri BaseAddress
        {
            get { return apiRequestHandler.BaseAddress; }
        }

        public void ResetService()
        {
            // InitBaseApiUrl runs first so that BaseApiUrl reflects the current settings. The
            // handler's base then becomes ".../catalogue/v3/{country}/{language}/", and the
            // relative paths used throughout this class resolve under it.
            InitBaseApiUrl();
            var baseApi = BaseApiUrl + "/catalogue/" + ApiVersion + "/" + CountryCode + "/" + LanguageCode + "/";
            InitializeApiRequestHandler(baseApi, "00000000-0000-0000-0000-000000000000");
        }

        public async Task<AlmeTix.Shared.Configuration.ApplicationConfiguration> GetApplicationConfigurationAsync()
        {
            var date = _dateTimeProvider.Now;
            // Values that come back null become empty text in the interpolated query below. The
            // two integer casts are the exception: they need Device.Screen to be present. The
            // country's ConsumerVersionOverride, when set, takes precedence over the client's own
            // API consumer version.
            string platform = _deviceDetail?.Device?.DeviceOSName,
                deviceId = _deviceDetail?.Device?.DeviceModel,
                consumerVersion = _clientSession.Value.Country?.ConsumerVersionOverride?? _deviceDetail?.Client.ApiConsumerVersion,
                osVersion = _deviceDetail?.Device?.DeviceOSVersion,
                pixelDensityX = ((int)_deviceDetail?.Device?.Screen?.Xdpi).ToString(),
                pixelDensityY = ((int)_deviceDetail?.Device?.Screen?.Ydpi).ToString(),
                screenWidth = _deviceDetail?.Device?.Screen?.Width,
                screenHeight = _deviceDetail?.Device?.Screen?.Height;

            // rnd is the day of the year plus the year number, so the URL changes from one day to
            // the next within a year.
            var requestUri =
                $"CatalogueConfig/ApplicationConfig?Platform={platform}&DeviceID={deviceId}&ConsumerVersion={consumerVersion}&OSVersion={osVersion}&PixelDensityX={pixelDensityX}&PixelDensityY={pixelDensityY}&ScreenWidth={screenWidth}&ScreenHeight={screenHeight}&rnd={date.DayOfYear + date.Year}";
            return await GetAsync<AlmeTix.Shared.Configuration.ApplicationConfiguration>(requestUri);
        }

        public Task<ContentConfiguration> GetContentConfigurationAsync(string consumer, IReadOnlyList<string> activeCollections)
        {
            // Unlike GetApplicationConfigurationAsync, this reads _deviceDetail.Device without
            // null checks, so device details must be populated here.
            var consumerVersion = _clientSession.Value.Country?.ConsumerVersionOverride?? _deviceDetail?.Client.ApiConsumerVersion;
            var osVersion = _deviceDetail.Device.DeviceOSVersion;
            var date = _dateTimeProvider.Now;
            var experimentalCollectionsParam = string.Empty;

            // A null or empty list leaves the parameter out entirely. Otherwise ["A","B"] is
            // joined to "A,B" and URL-encoded to "A%2CB".
            if (activeCollections != null && activeCollections.Any())
            {
                experimentalCollectionsParam = "&ExperimentalFeatureCollections=" + WebUtility.UrlEncode(string.Join(",", activeCollections));
            }

            var requestUri =
                $"CatalogueConfig/ContentConfig?Consumer={consumer}&ConsumerVersion={consumerVersion}&OSVersion={osVersion}&rnd={date.DayOfYear + date.Year}{experimentalCollectionsParam}";
            return GetAsync<ContentConfiguration>(requestUri);
        }

        public async Task<string> GetCMSHtml(string pageId)
        {
            // Stays empty when the response is null or not successful, so callers get "" rather
            // than an exception for a failed fetch.
            var result = string.Empty;

            var consumer = !string.IsNullOrEmpty(appSettingsProvider.Consumer)
                ? "&consumer=" + appSettingsProvider.Consumer
                : string.Empty;
            var showDate = !string.IsNullOrEmpty(appSettingsProvider.ShowDate)
                ? "&showDate=" + appSettingsProvider.ShowDate
                : string.Empty;

            // The absolute URL is built by hand and sent with SendRequestAsync, not the local
            // GetAsync, so DeviceType, siteMapId, batchId and contentVersion are not added.
            // Consumer and showDate appear only when the app settings provide them.
            var uriAppend = $"?pageId={pageId}&CmsEnvironmentBaseUrl={_clientSession.Value.CMSWebViewContentURL}&deviceType=mobile{consumer}{showDate}";
            var requestUri = appSettingsProvider.BaseApiUrl + "/catalogue/v3/" + CountryCode + "/" + LanguageCode + "/content/GetCMSHtml"+ uriAppend;
            // The arguments, in order, are no body, no redirect following, no byte payload, Akamai
            // exclusion and noCache set to true.
            var responseMessage = await apiRequestHandler.SendRequestAsync(HttpMethod.Get, requestUri, null, false, null, false, true);
            if (responseMessage?.IsSuccessStatusCode == true)
            {
                result = await responseMessage.Content?.ReadAsStringAsync();
            }

            return result;
        }

        public Task<Homepage> GetAppHomepageAsync(string showDate, string cmsAppend)
        {
            var consumer = _deviceDetail.Client.ApiConsumer;
            var date = _dateTimeProvider.Now;

            // cmsAppend is inserted verbatim after the consumer value. showDate is added only when
            // it is non-empty; otherwise the second URL is used.
            if (!showDate.IsNullOrEmpty())
            {
                return GetAsync<Homepage>($"content/CmsHomePage?consumer={consumer}{cmsAppend}&showDate={showDate}&rnd={date.DayOfYear + date.Year}");
            }

            return GetAsync<Homepage>($"content/CmsHomePage?consumer={consumer}{cmsAppend}&rnd={date.DayOfYear + date.Year}");
        }

        public Task<Navigation> GetPrimaryNavigationAsync()
        {
            // The flag is checked on every call, so switching it takes effect on the next
            // navigation request without resetting the service.
            if (_featureService.Value.IsFeatureActive("EpmCatalogueNavigation"))
            {
                return _epmNavigationService.Value.GetMegaNavigationAsync();
            }

            // The filter keeps only the "Navigation" node of the response before it is
            // deserialised.
            return GetAsync<Navigation>("navigation", nav => nav["Navigation"]);
        }

        public Task<Navigation> GetSecondaryNavigationAsync(Department department)
        {
            var consumer = _clientSession.Value.AppConfig?.Consumer;
            consumer = "iPhone"; //Force this for now as getting empty things sometimes if we genuinely use iPhone/iPad for some reason.
            // The department's ApiUrl is used as the path, and its query is assumed to start here
            // with "?".
            return GetAsync<Navigation>($"{department.ApiUrl}?Consumer={consumer}&UseNewSale=true", nav => nav["Navigation"]);
        }

        public Task<Navigation> GetTertiaryNavigationAsync(Category category)
        {
            return GetAsync<Navigation>(category.ApiUrl, nav => nav["Navigation"]);
        }

        public Task<Homepage> GetDepartmentLandingPageForDepartmentAsync(string departmentUrl)
        {
            // departmentUrl is appended directly after "content", so it needs its own leading
            // slash.
            return GetAsync<Homepage>("content" + departmentUrl);
        }

        public Task<ItemResponse> GetItemOptionsFromItemCodeAsync(string itemCode)
        {
            return GetAsync<ItemResponse>($"item/{itemCode}/stockoptions");
        }

        public Task<ItemResponse> GetItemOptionsFromItemCodeWithLinkedItemAsync(string itemCode, string optionNo)
        {
            return GetAsync<ItemResponse>($"item/{itemCode}/{optionNo}/stockOptionsWithLinkedItem");
        }

        public Task<Content> GetContentFromItemCodeAsync(string itemCode)
        {
            // The EPM path is taken only when the flag is on and the code does not match
            // _giftCardRegex. Regex.IsMatch throws on a null itemCode.
            if (_featureService.Value.IsFeatureActive("EpmCataloguePdp") && !Regex.IsMatch(itemCode, _giftCardRegex))
            {
                // When neither EPM base URL is configured, a completed task with null is returned
                // and no request is made.
                return string.IsNullOrEmpty(appSettingsProvider.EpmBaseApiUrl ?? _valueProvider.EpmServicesBaseUrl)
                    ? Task.FromResult<Content>(null)
                    : _epmProductService.Value.GetContentFromItemCodeAsync(itemCode);
            }
            // This is the fallback catalogue request, which also runs any pre-process tasks
            // supplied by the request handler.
            return GetAsync<Content>("item/" + itemCode, response => response["Content"],
                preProcessTasks: apiRequestHandler.BuildPreProcessTasks());
        }

        public Task<Content> GetContentFromStyleCodeAsync(string styleCode)
        {
            return GetAsync<Content>("item/fromStyle/" + styleCode, response => response["Content"],
                preProcessTasks: apiRequestHandler.BuildPreProcessTasks());
        }

        public Task<List<Shot>> GetShotsFromItemCodeAsync(string itemCode)
        {
            // This uses the same endpoint as GetContentFromItemCodeAsync but keeps only the shots
            // of the first department, collection, story and spread. SelectToken yields null when
            // any step of that path is missing.
            return GetAsync<List<Shot>>("item/" + itemCode,
                response =>
                    response.SelectToken("Content.Departments[0].Collections[0].Stories[0].Spreads[0].Shots"));
        }

        public Task<SearchResponse> GetSearchResultsByCategory(string apiUrl)
        {
            return GetAsync<SearchResponse>(apiUrl,
                response => response["SearchResponse"], followRedirect: true);
        }

        public Task<SearchResponse> GetSearchResultsByKeyword(string apiUrl)
        {
            return GetAsync<SearchResponse>(apiUrl,
                response => response["SearchResponse"], followRedirect: true);
        }

        public Task<SearchResponse> GetClearanceSearchResultsByKeyword(string apiUrl)
        {
            var apiUrlWithDefaultFilters = apiUrl;

            // UseNewSale is appended only when the URL already has a query string. A URL without
            // '?' is sent unchanged.
            if (apiUrl.Contains('?'))
            {
                apiUrlWithDefaultFilters += "&UseNewSale=true";
            }

            return GetAsync<SearchResponse>(apiUrlWithDefaultFilters,
                response => response["SearchResponse"], followRedirect: true);
        }

        public async Task<SearchResponse> GetClearanceSearchResultsByKeyword(string keyword, string filters)
        {
            // keyword and filters are inserted as given, so any encoding they need must already be
            // applied. UseNewSale is always the last parameter.
            var apiUrl = $"clearance/search?Keyword={keyword}";
            if (!string.IsNullOrEmpty(filters))
            {
                apiUrl = $"{apiUrl}&filters={filters}";
            }
            apiUrl = $"{apiUrl}&UseNewSale=true";
            return await GetAsync<SearchResponse>(apiUrl,
                response => response["SearchResponse"], followRedirect: true);
        }

        public Task<SearchResponse> GetClearanceSearchResultsByCategory(string apiUrl)
        {
            // The flag is joined with '&', so apiUrl is expected to carry a query already.
            return GetAsync<SearchResponse>($"{apiUrl}&UseNewSale=true",
                response => response["SearchResponse"], followRedirect: true);
        }

        public Task<SearchResponse> GetSaleSearchResultsByKeyword(string apiUrl)
        {
            return GetAsync<SearchResponse>($"{apiUrl}&UseNewSale=true",
                response => response["SearchResponse"], followRedirect: true);
        }

        public Task<SearchResponse> GetSaleSearchResultsByKeyword(string keyword, string filters)
        {
            var apiUrl = $"sale/search?Keyword={keyword}";
            if (!string.IsNullOrEmpty(filters))
            {
                apiUrl = $"{apiUrl}&filters={filters}";
            }
            apiUrl = $"{apiUrl}&UseNewSale=true";
            return GetAsync<SearchResponse>(apiUrl,
                response => response["SearchResponse"], followRedirect: true);
        }

        public Task<SearchResponse> GetSaleSearchResultsByCategory(string apiUrl)
        {
            return GetAsync<SearchResponse>(apiUrl,
                response => response["SearchResponse"], followRedirect: true);
        }
        public string GetProductPageApiPath(string pageReference)
        {
            // "abc" and "/abc" both become "content/abc", so callers may pass references with or
            // without a leading slash.
            return !pageReference.StartsWith("/") ? "content/" + pageReference : "content" + pageReference;
        }

        public Task<Content> GetProductPage(string pageReference)
        {
            var apiPath = GetProductPageApiPath(pageReference);
            return GetAsync<Content>(apiPath, filter => filter["Content"]);
        }

        public Task<SofaDataResponse> GetSBCContent(string apiUrl)
        {
            // Leading slashes are removed so the Url value is a relative path; for example "/x/y"
            // becomes "x/y".
            apiUrl = apiUrl.TrimStart('/');
            string targetApiUrl = $"content/GetSBCContent/?Url={apiUrl}";
            return GetAsync<SofaDataResponse>(targetApiUrl);
        }

        public Task<Navigation> GetClearanceSearchSetup()
        {
            // Only the country code "gb" (exact, lowercase) fetches the setup. Every other
            // country, or a missing one, gets a completed task with null.
            return _clientSession.Value.Country?.CountryCode == "gb" ? GetAsync<Navigation>("clearance/setup/") : Task.FromResult<Navigation>(null);
        }

        public Task<ClearanceSaleStoreFront> GetClearanceStoreFrontSetup()
        {
            // This uses the same endpoint as GetClearanceSearchSetup but without the country
            // check, and deserialises into the store-front model.
            return GetAsync<ClearanceSaleStoreFront>("clearance/setup/");
        }

        public Task<Navigation> GetSaleSearchSetup()
        {
            return _clientSession.Value.Country?.CountryCode == "gb" ? GetAsync<Navigation>("sale/setup/") : Task.FromResult<Navigation>(null);
        }

        public async Task<SearchResponse> GetSaleEventSearchResultsAsync(string apiUrl)
        {
            // This goes through the sale event search service rather than GetAsync, so the
            // catalogue query parameters are not added. The mapper converts its result into the
            // shared SearchResponse.
            var searchResults = await _searchService.SearchAsync(apiUrl);
            return _searchMappingService.MapSearchResponse(searchResults);
        }

        public Task<ClearanceSaleStoreFront> GetSaleStoreFrontSetup()
        {
            return GetAsync<ClearanceSaleStoreFront>("sale/setup/");
        }

        public Task<Navigation> GetClearanceSubCategories(string apiUrl)
        {
            // apiUrl must be absolute, or the Uri constructor throws. The last segment keeps any
            // trailing slash: a path ending "/setup/womens" gives "womens", while "/setup/womens/"
            // gives "womens/".
            var uri = new Uri(apiUrl);
            var lastPathSegment = uri.Segments.Last();
            return GetAsync<Navigation>($"clearance/setup/{lastPathSegment}");
        }

        public Task<Navigation> GetSaleSubCategories(string apiUrl)
        {
            var uri = new Uri(apiUrl);
            var lastPathSegment = uri.Segments.Last();
            return GetAsync<Navigation>($"sale/setup/{lastPathSegment}");
        }

        public Task<ReviewResponse> GetReview(string productId, string sortBy, int pageNumber)
        {
            // ":asc" is always appended to sortBy, and pages hold 8 reviews, so pageNumber selects
            // the window of 8.
            return GetAsync<ReviewResponse>(
                $"reviews/{productId}?SortBy={sortBy}:asc&PageSize=8&PageNumber={pageNumber}");
        }

        public Task<ReviewResponse> GetReview(string productId, string sortBy)
        {
            // With the flag on, the EPM service receives the upper-cased product id and sortBy is
            // ignored.
            if (_featureService.Value.IsFeatureActive("EpmReviewService"))
            {
                return _epmProductService.Value.GetReviewsAsync(productId.ToUpper());
            }
            // Without the flag, a single page of up to 100 reviews is requested in the given sort
            // order.
            return GetAsync<ReviewResponse>(
                "reviews/" + productId + "?SortBy=" + sortBy + "&PageSize=100&PageNumber=1");
        }

        /// <summary>
        /// Declared with "new", this hides the base GetAsync for calls made through this class.
        /// Each such call gets DeviceType=Mobile plus the session's site map, batch and content
        /// version before reaching the request handler.
        /// </summary>
        protected new Task<T> GetAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<System.Net.Http.Headers.HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, bool followRedirect = false, List<Task> preProcessTasks = null, bool akamaiInclude = false) where T : class
        {
            requestUri = apiRequestHandler.AddQueryStringParameter(requestUri, "DeviceType", "Mobile");
            // When ContentConfig is null, these three values are null and are passed to
            // AddQueryStringParameter that way.
            requestUri = apiRequestHandler.AddQueryStringParameter(requestUri, "siteMapId", _clientSession.Value.ContentConfig?.SiteMapID.ToString());
            requestUri = apiRequestHandler.AddQueryStringParameter(requestUri, "batchId", _clientSession.Value.ContentConfig?.BatchID.ToString());
            requestUri = apiRequestHandler.AddQueryStringParameter(requestUri, "contentVersion", _clientSession.Value.ContentConfig?.ContentVersion);

            return apiRequestHandler.GetAsync<T>(requestUri, filter, requireHeadersAction, followRedirect, preProcessTasks, akamaiInclude: akamaiInclude);
        }

        public Task<AlmeTix.Shared.Models.AZBrands.BrandsResponse> GetAZBrandsContent(
            string apiUrl)
        {
            // A prefix is added only when apiUrl parses as an absolute URI that has an empty host.
            // Any other value, relative or with a host, is passed on unchanged.
            if (Uri.TryCreate(apiUrl, UriKind.Absolute, out var url) && string.IsNullOrEmpty(url.Host))
            {
                apiUrl = appSettingsProvider.BaseApiUrl + "/catalogue/v3/" + CountryCode + "/" + LanguageCode + "/content" + apiUrl;
            }

            return GetAsync<AlmeTix.Shared.Models.AZBrands.BrandsResponse>(apiUrl, followRedirect: true);
        }

        public async Task<AlmeTix.Shared.Models.SizeGuide.SizingGuide> GetSizingGuide(string productCode)
        {
            AlmeTix.Shared.Models.SizeGuide.SizingGuide sizingGuide = null;

            try
            {
                // Any exception from the request is swallowed, so a failure is treated the same as
                // an empty response.
                sizingGuide = await GetAsync<AlmeTix.Shared.Models.SizeGuide.SizingGuide>($"SizingGuide/{productCode}");
            }
            catch
            {
            }

            // The method never returns null. A missing guide becomes one with Valid set to false,
            // so it is reported below like any invalid guide.
            if (sizingGuide == null)
            {
                sizingGuide = new AlmeTix.Shared.Models.SizeGuide.SizingGuide
                { Valid = false };
            }

            if (!sizingGuide.Valid)
            {
                // Invalid or missing guides are reported as a content issue tagged with the
                // product code.
                _loggingProvider.TrackContentIssue(
                    "content", "sizingguide_invalid",
                    new Dictionary<string, string> { { "item", productCode } });
            }

            return sizingGuide;
        }

        /// <summary>
        /// Builds the same URL that GetCMSHtml fetches, but returns it without making a request.
        /// </summary>
        public string GetCMSPageIdUrl(string pageId)
        {
            var consumer = !string.IsNullOrEmpty(appSettingsProvider.Consumer)
                ? "&consumer=" + appSettingsProvider.Consumer
                : string.Empty;

            var showDate = !string.IsNullOrEmpty(appSettingsProvider.ShowDate)
                ? "&showDate=" + appSettingsProvider.ShowDate
                : string.Empty;

            string cmsBaseUrl = _clientSession.Value.CMSWebViewContentURL;

            var uriAppend = $"?pageId={pageId}&CmsEnvironmentBaseUrl={cmsBaseUrl}&deviceType=mobile{consumer}{showDate}";
            var requestUri = appSettingsProvider.BaseApiUrl + "/catalogue/v3/" + CountryCode + "/" + LanguageCode +
                             "/content/GetCMSHtml"+ uriAppend;
            return requestUri;
        }

        public T Deserialize<T>(string json, Func<JToken, JToken> filter)
        {
            // Forwards to the shared handler so callers can apply the same filter-then-deserialise
            // step to JSON they already hold.
            return apiRequestHandler.Deserialize<T>(json, filter);
        }

        public Task<System.Net.Http.HttpResponseMessage> SendRequestAsync(HttpMethod requestType, string requestUri, string jsonRequest = null, bool followRedirect = false, byte[] byteArray = null, bool akamaiInclude = false, bool noCache = false)
        {
            // This is a direct pass-through, so none of the query parameters added by GetAsync are
            // applied here.
            return apiRequestHandler.SendRequestAsync(requestType, requestUri, jsonRequest, followRedirect, byteArray,
                akamaiInclude, noCache);
        }

        public string GetApiUrlFromCanonicalUrl(string canonicalUrl)
        {
            // Returns an absolute URL, built from BaseApiUrl, under the country and language
            // category path.
            return BaseApiUrl + "/catalogue/v3/" + CountryCode + "/" + LanguageCode + "/category/" + canonicalUrl;
        }

        public string GetApiUrlFromPromotionUrl(string promotionUrl)
        {
            if (string.IsNullOrEmpty(promotionUrl))
            {
                return string.Empty;
            }

            // The text after the first "/shop/" becomes the category handle, so
            // "a/shop/mens-shirts" gives "mens-shirts". Without "/shop/", the whole promotion URL
            // is used as the handle.
            string[] urlSplit = promotionUrl.Split("/shop/");
            var categoryHandle = urlSplit.ElementAtOrDefault(1) ?? promotionUrl;
            return BaseApiUrl + "/catalogue/v3/" + CountryCode + "/" + LanguageCode + "/category/" + categoryHandle;

        }

        public Task<ICollection<AlmeTix.Shared.Models.PersonalisedItems.FlowerItemData>> GetOptionNumberAndSizeCodeBasedOnItemNumber(string itemCode)
        {
            // This passes an absolute URL to GetAsync rather than a path relative to the handler's
            // base.
            return GetAsync<ICollection<AlmeTix.Shared.Models.PersonalisedItems.FlowerItemData>>(
                $"{BaseApiUrl}/catalogue/v3/{CountryCode}/{LanguageCode}/item/{itemCode}/getOptionNumberAndSizeCodeBasedOnItemNumber");
        }
    }
}
