/*
 * Loads sale or clearance keyword search results from the catalogue service one page at a time and
 * turns each item into a ClearanceItemInfoItem for binding. GetResultsAsync takes the search type
 * from its argument or from the URL, works out the page number from the "srt-" offset in the URL,
 * and ignores any page that is not after the last page requested. The response fills the bound
 * config, filters, totals and image base URLs, and its items are appended to the existing item
 * list. ClearResults resets the lists and the page counter, and a new search's first page is
 * ignored unless that counter is reset first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using TelmeZo.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class SaleClearanceResultsViewModel : BaseViewModel
    {
        public SearchType SearchType { get; set; }

        public string InitialApiUrl { get; set; }

        public string InitialKeyword { get; set; }

        public string InitialFilter { get; set; }

        public string CurrentApiUrl { get; set; }

        public Currency Currency { get; set; }

        /// <summary>
        /// Highest page number requested so far. It starts at 0 so that page 1 passes the check in
        /// GetResultsAsync.
        /// </summary>
        public int LastRequestedPageIndex { get; set; }

        private Search search;
        public Search Search
        {
            get { return search; }
            set { RaiseAndUpdate(ref search, value); }
        }

        private SearchSearchConfiguration searchConfig;
        public SearchSearchConfiguration SearchConfig
        {
            get { return searchConfig; }
            set { RaiseAndUpdate(ref searchConfig, value); }
        }

        private List<SearchFilter> searchFilters;
        public List<SearchFilter> SearchFilters
        {
            get { return searchFilters; }
            set { RaiseAndUpdate(ref searchFilters, value); }
        }

        private List<SearchItem> searchResults;
        public List<SearchItem> SearchResults
        {
            get { return searchResults; }
            set { RaiseAndUpdate(ref searchResults, value); }
        }

        private List<ClearanceItemInfoItem> clearanceItemInfoItems;
        public List<ClearanceItemInfoItem> ClearanceItemInfoItems
        {
            get { return clearanceItemInfoItems; }
            set { RaiseAndUpdate(ref clearanceItemInfoItems, value); }
        }

        /// <summary>
        /// Page count read from the response's PageTotal, or derived from totalResults in pages of
        /// 24 when PageTotal is null.
        /// </summary>
        int totalPages;
        int totalResults;

        public int TotalResults
        {
            get { return totalResults; }
            set { RaiseAndUpdate(ref totalResults, value); }
        }

        public string BaseUrl { get; set; }

        public string SearchImageBaseUrl { get; set; }
        public string SearchImageHighResBaseUrl { get; set; }
        public string SearchImageLowResBaseUrl { get; set; }

        public string SwatchImageBaseUrl { get; set; }
        public string SwatchImageHighResBaseUrl { get; set; }

        public override async Task InitAsync()
        {
            // InitAsync passes the preset SearchType along, so a type chosen before initialisation
            // is kept. If the type is Undefined, it is discovered from the URL.
            await GetResultsAsync(InitialApiUrl, false, SearchType);
        }

        /// <summary>
        /// Fetches one page of results and appends its items. The search type and CurrentApiUrl are
        /// set before the page check, so they change even when the request is then skipped.
        /// </summary>
        public async Task GetResultsAsync(string apiUrl, bool excludeFilters = false, SearchType searchType = SearchType.Undefined)
        {
            if (searchType != SearchType.Undefined)
            {
                SearchType = searchType;
            }
            else
            {
                // For example, a URL containing "keyword" and "sale" gives SaleKeyword. A URL
                // without "keyword" gives Undefined, and no request is made.
                SearchType = DiscoverSearchTypeFromUrl(apiUrl);
            }
            // The URL is stored before any exclusion parameter is appended to it.
            CurrentApiUrl = apiUrl;

			// This runs after SearchType is set, because AddExcludedDataElementsToUrl uses the
			// type to choose "&" or "?". The parameter value becomes "filters-suggestions".
			apiUrl = excludeFilters ? AddExcludedDataElementsToUrl(apiUrl, new string[] { "filters", "suggestions" }) : apiUrl;

            var pageNo = GetPageNoFromApiUrl(apiUrl);
            // For example, ".../srt-48/..." is page 3. If page 3 or a later page was already
            // requested, this call returns without fetching.
            if (pageNo <= LastRequestedPageIndex)
            {
                // Ignore scroll request for a previously viewed page if we have already requested a later page.
                // Network responses can be lagging behind with iOS.
                return;
            }
            LastRequestedPageIndex = pageNo;
	        using (new Busy(this))
	        {
                    var catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();
                    Task<SearchResponse> searchResponse = null;
                    // Only the two keyword search types start a request. For any other type
                    // searchResponse stays null and no results are read.
                    switch (SearchType)
                    {
                        case SearchType.ClearanceKeyword: searchResponse = catalogueService.GetClearanceSearchResultsByKeyword(apiUrl); break;
                        case SearchType.SaleKeyword: searchResponse = catalogueService.GetSaleSearchResultsByKeyword(apiUrl); break;
                    }

                    // After the await, the task's status is checked, and Result is read only from
                    // a task that completed without fault or cancellation.
                    if (searchResponse != null) await TaskRunner.RunSafe(searchResponse);
			        if (searchResponse != null && searchResponse.IsCompleted && !searchResponse.IsFaulted && !searchResponse.IsCanceled)
			        {
                        if (searchResponse?.Result != null)
                        {
                            Search = searchResponse?.Result.Search;
                            Currency = searchResponse?.Result.Currency;

                            if (Search != null)
                            {
                                if (Search.SearchConfig != null)
                                {
                                    SearchConfig = Search.SearchConfig;
                                    SearchConfig.SearchType = SearchType;
                                    // TryParse leaves the field at 0 when the string is null or
                                    // not a number.
                                    int.TryParse(Search.SearchConfig.PageTotal, out totalPages);
                                    int.TryParse(Search.SearchConfig.TotalResults, out totalResults);
                                    TotalResults = totalResults;

                                    // For example, 50 results with no PageTotal gives 50 / 24 = 2
                                    // with remainder 2, so there are 3 pages.
                                    if (search.SearchConfig.PageTotal == null && totalResults > 0)
                                    {
                                        totalPages = totalResults / 24;
                                        if (totalResults % 24 != 0) totalPages++;
                                    }
                                }

                                if (Search.SearchFilter != null)
                                {
                                    SearchFilters = Search.SearchFilter;
                                }

                                if (Search.SearchResults != null)
                                {
                                    // The image base URLs must be stored before the items are
                                    // converted below, because
                                    // CreateClearanceItemInfoItemFromSearchItem reads
                                    // SearchImageBaseUrl.
                                    BaseUrl = Search.SearchResults.BaseUrl;

                                    SearchImageBaseUrl = Search.SearchResults.SearchImageBaseUrl;
                                    SearchImageHighResBaseUrl = Search.SearchResults.SearchImageHighResBaseUrl;
                                    SearchImageLowResBaseUrl = Search.SearchResults.SearchImageLowResBaseUrl;

                                    SwatchImageBaseUrl = Search.SearchResults.SwatchImageBaseUrl;
                                    SwatchImageHighResBaseUrl = Search.SearchResults.SwatchImageHighResBaseUrl;

                                    // Both lists are created on the first page only, so later
                                    // pages append to them instead of replacing them.
                                    if (SearchResults == null) SearchResults = new List<SearchItem>();
                                    if (ClearanceItemInfoItems == null) ClearanceItemInfoItems = new List<ClearanceItemInfoItem>();

                                    // For example, a page of 26 items is cut back to its first 24.
                                    if (Search.SearchResults.Items.Count > 24)
                                    {
                                        //The API will sometimes include OOS items in the search results, this usually only happens on the last page of the results because 24 items doesn't fit in exactly with the page size. 
                                        //This can mean that we get duplicate items appearing if the items on the next page are not the same as the ones that were included in the previous page
                                        Search.SearchResults.Items.RemoveRange(24, Search.SearchResults.Items.Count - 24);
                                    }

                                    foreach (var item in Search.SearchResults.Items)
                                    {
                                        item.SearchType = SearchType;

                                        ClearanceItemInfoItems.Add(CreateClearanceItemInfoItemFromSearchItem(item));
                                    }

                                    // Add does not go through the property setters, so the change
                                    // notifications have to be raised by hand after the loop.
                                    Raise(nameof(ClearanceItemInfoItems));

                                    Raise(nameof(SearchResults));
                                }
                            }
                            // Once a result is present, this returns even if Search was null,
                            // which skips the reset to an empty list below.
                            return;
                        }
			        }
					// This is reached when no request was made, the task failed or was canceled,
					// or the result was null. SearchResults becomes an empty list, but
					// ClearanceItemInfoItems is left as it was.
					SearchResults = new List<SearchItem>();
	        }
        }

        /// <summary>
        /// Resets the results and the page counter so the next search can start again from page 1.
        /// TotalResults, Currency and the base URLs keep their old values.
        /// </summary>
        public void ClearResults()
        {
            Search = null;
            SearchConfig = null;
            SearchFilters = null;
            SearchResults = null;
            ClearanceItemInfoItems = null;

            LastRequestedPageIndex = 0;
        }

        /// <summary>
        /// Copies the item's fields into a new ClearanceItemInfoItem. History is copied only when
        /// the source has one. Media uses the SearchImageBaseUrl of the response currently being
        /// processed.
        /// </summary>
        private ClearanceItemInfoItem CreateClearanceItemInfoItemFromSearchItem(SearchItem searchItem)
        {
            var clearanceItemInfoItem = new ClearanceItemInfoItem
            {
                ApiUrl = searchItem.ApiUrl,
                Composition = searchItem.Composition,
                FurtherReductions = searchItem.FurtherReductions
            };

            if (searchItem.History != null)
            {
                clearanceItemInfoItem.History = new ClearanceItemInfoItemHistory
                {
                    PriceHistory = searchItem.History?.PriceHistory
                };
            }

            clearanceItemInfoItem.ItemNumber = searchItem.ItemNumber;
            clearanceItemInfoItem.ItemOptions = searchItem.ItemOptions;
            clearanceItemInfoItem.Name = searchItem.Name;
            clearanceItemInfoItem.Url = searchItem.Url;
            clearanceItemInfoItem.Brand = searchItem.Brand;

            clearanceItemInfoItem.Media = new ShotMedia
            {
                ImageBaseUrl = SearchImageBaseUrl,
                ValidImageTypes = new List<string>
                {
                    ValidImageType.Search.ToString(),
                    ValidImageType.Swatch.ToString()
                },
                MediaItems = new List<MediaItem>
                {
                    new MediaItem
                    {
                        // There is one media entry of type Main, named after the item number and
                        // pointing to the item's search image file.
                        FileName = searchItem.SearchImage,
                        Name = searchItem.ItemNumber,
                        Type = ValidImageType.Main.ToString()
                    }
                }
            };

            return clearanceItemInfoItem;
        }

        /// <summary>
        /// Matches a first character that is a digit or l/L, then two digits, an optional hyphen
        /// and three digits. An optional last group of three letters or digits must follow the same
        /// separator. For example, "123-456-ABC" and "123456ABC" both match.
        /// </summary>
        private readonly Regex regexItemNumber = new Regex(@"^[0-9lL]\d{2}(-?)\d{3}(\1[0-9a-zA-Z]{3})?$");

        /// <summary>
        /// The checks are case-insensitive substring tests, and "sale" is tested before
        /// "clearance", so a keyword URL containing both gives SaleKeyword. A null URL gives
        /// Undefined.
        /// </summary>
        private static SearchType DiscoverSearchTypeFromUrl(string url)
        {
            var searchType = SearchType.Undefined;
            if (url?.ToLower().Contains("keyword") == true)
            {
                if (url.ToLower().Contains("sale"))
                {
                    searchType = SearchType.SaleKeyword;
                }
                else if (url.ToLower().Contains("clearance"))
                {
                    searchType = SearchType.ClearanceKeyword;
                }
                else
                {
                    searchType = SearchType.Keyword;
                }
            }
            return searchType;
        }

        /// <summary>
        /// Keyword URLs get "&amp;", on the assumption that they already carry a query string.
        /// Other types start one with "?".
        /// </summary>
        private string AddExcludedDataElementsToUrl(string url, string[] dataElements)
        {
            if (SearchType.IsKeyword())
            {
                url += $"&ExcludeDataElements={string.Join("-", dataElements)}";
            }
            else
            {
                url += $"?ExcludeDataElements={string.Join("-", dataElements)}";
            }

            return url;
        }

        /// <summary>
        /// The text after "srt-" is cut at the first "/", "?", "&amp;" or "_" and read as an item
        /// offset. Only positive multiples of 24 count: "srt-48" gives 48 / 24 + 1 = 3. "srt-30",
        /// "srt-0" or no "srt-" at all gives page 1.
        /// </summary>
        private static int GetPageNoFromApiUrl(string url)
        {
            if (!string.IsNullOrWhiteSpace(url) && url.ToLower().Contains("srt-"))
            {
                var pageNoString = url.ToLower().Split(new[] { "srt-" }, StringSplitOptions.RemoveEmptyEntries);
                if (pageNoString.Length > 1)
                {
                    int.TryParse(pageNoString[1].Split(new[] { "/", "?", "&", "_" }, StringSplitOptions.RemoveEmptyEntries)[0], out var srt);
                    if (srt >= 24 && srt % 24 == 0)
                    {
                        return srt / 24 + 1;
                    }
                }
            }

            return 1;
        }
    }
}
