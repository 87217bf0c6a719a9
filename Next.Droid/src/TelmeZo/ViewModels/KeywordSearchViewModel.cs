/*
 * Backs a keyword search screen by fetching search suggestions and recommended products as the
 * user types, keeping a per-department recent-search history and publishing a search message when
 * a search is run. The history methods share one storage key, SearchKey, which is worked out from
 * Department on every call, so Department should be set before InitAsync loads the first history.
 * Suggestion fetching is gated by feature flags and fills SearchResults and RecommendedItems,
 * which the screen binds to through RaiseAndUpdate. PerformSearch routes to a sale or clearance
 * category URL, a sale-event search or a plain keyword search, depending on the department.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Services.Interfaces;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class KeywordSearchViewModel : BaseViewModel
    {
        private readonly ISearchSuggestionService _searchService;
        private readonly ISearchHistoryService _searchHistoryService;
        private readonly IFeatureService _featureService;
        private readonly IClientSession _clientSession;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAdminService _adminService;
        private readonly IAppValueProvider _valueProvider;

        private List<string> _searchResults = new();
        private List<IRecommendedItem> _recommendedItems = new();
        private IReadOnlyList<RecentSearch> _recentSearchTerms = Array.Empty<RecentSearch>();
        public KeywordSearchViewModel(
            ISearchSuggestionService searchSuggestionService,
            ISearchHistoryService searchHistoryService,
            IFeatureService featureService,
            IClientSession clientSession,
            ITinyMessengerHub messengerHub,
            IAdminService adminService,
            IAppValueProvider appValueProvider)
        {
            _searchService = searchSuggestionService;
            _searchHistoryService = searchHistoryService;
            _featureService = featureService;
            _clientSession = clientSession;
            _messengerHub = messengerHub;
            _adminService = adminService;
            _valueProvider = appValueProvider;

            ScreenName = "Keyword Search Page";
        }

        /// <summary>
        /// Each department's history gets its own key; with no Department, or when GetSearchKey
        /// gives null, the shared key "recentSearches" is used.
        /// </summary>
        private string SearchKey => Department?.GetSearchKey(_valueProvider.NextUkSaleUrlIdentifiers, _adminService) ?? "recentSearches";

        public List<string> SearchResults
        {
            get => _searchResults;
            set => RaiseAndUpdate(ref _searchResults, value);
        }

        private int MaxRecommendations => _valueProvider.EnrichedSearchMaxRecommendations;

        private int MaxSuggestionsToShow => _valueProvider.EnrichedSearchMaxSuggestionsToShow;
        
        public static string RecommendedItemsTitle => "Top results for".Translate() + " ";
        public List<IRecommendedItem> RecommendedItems
        {
            // The full list is kept but only the first MaxRecommendations items are exposed, and a
            // null backing list reads as empty.
            get => _recommendedItems?.Take(MaxRecommendations).ToList() ?? new List<IRecommendedItem>();
            private set => RaiseAndUpdate(ref _recommendedItems, value);
        }

        public IReadOnlyList<RecentSearch> RecentSearchTerms
        {
            get => _recentSearchTerms;
            private set => RaiseAndUpdate(ref _recentSearchTerms, value);
        }

        public string Keyword { get; private set; }

        public Department Department { get; set; }

        public override Task InitAsync()
        {
            // The history load is started without being awaited, so InitAsync returns before
            // RecentSearchTerms is filled.
            Task.Run(async () => await GetInitialRecentSearchesAsync());
            return base.InitAsync();
        }

        private async Task GetInitialRecentSearchesAsync()
        {
            RecentSearchTerms = await _searchHistoryService.GetSearchHistoryAsync(SearchKey);
        }

        public async Task SaveRecentSearchAsync(string searchTerm)
        {
            await _searchHistoryService.SaveRecentSearchAsync(SearchKey, searchTerm);
            // The history is read back after saving, so RecentSearchTerms reflects however the
            // service orders or limits its entries.
            RecentSearchTerms = await _searchHistoryService.GetSearchHistoryAsync(SearchKey);
        }

        public async Task ClearRecentSearchAsync(string searchTerm)
        {
            await _searchHistoryService.RemoveSearchHistoryAsync(SearchKey, searchTerm);
            RecentSearchTerms = await _searchHistoryService.GetSearchHistoryAsync(SearchKey);
        }

        public async Task ClearAllRecentSearchesAsync()
        {
            await _searchHistoryService.ClearAllSearchHistoryAsync(SearchKey);
            // After clearing, the list is emptied locally instead of being read back from the
            // service.
            RecentSearchTerms = Array.Empty<RecentSearch>();
        }

        public async Task GetSearchSuggestionsAsync(string keyword)
        {
            if (_featureService.IsFeatureActive("AutoSearchSuggestions", null))
            {
                Keyword = keyword ?? string.Empty;
                // Decoding before encoding stops input that is already encoded from being encoded
                // twice, and the length check runs on the encoded form: "ab" is 2 characters and
                // clears the results, while "&" becomes "%26" (3 characters) and is sent.
                var encodedKeyword = WebUtility.UrlEncode(WebUtility.UrlDecode(Keyword));
                if (encodedKeyword.Length < 3)
                {
                    SearchResults = new List<string>();
                    RecommendedItems = new List<IRecommendedItem>();
                    return;
                }

                // The view model stays busy until the request and the list updates finish, and the
                // Busy scope is disposed even if the request throws.
                using (new Busy(this))
                {
                    try
                    {
                        var response = await _searchService.GetSearchSuggestions(encodedKeyword);
                        if (response != null)
                        {
                            if (_featureService.IsFeatureActive("AutoSearchSuggestions", null))
                            {
                                // Suggestion text is HTML-decoded and put in title case, and at
                                // most MaxSuggestionsToShow entries are kept.
                                SearchResults = response.Suggestions?
                                    .Take(MaxSuggestionsToShow)
                                    .Select(suggestion => WebUtility.HtmlDecode(suggestion?.Query)?.ToTitleCase())
                                    .ToList() ?? new List<string>();
                            }

                            if (_featureService.IsFeatureActive("EnrichedSearchAutoComplete", null))
                            {
                                // Products that do not implement IRecommendedItem are skipped,
                                // and a null Products list makes RecommendedItems empty
                                // through the getter.
                                RecommendedItems = response.Products?.OfType<IRecommendedItem>().ToList();
                                // Titles are HTML-decoded and put in title case on the items
                                // themselves, so the change shows in the objects the service
                                // returned.
                                RecommendedItems?.ForEach(x => x.ProductTitle = WebUtility.HtmlDecode(x.ProductTitle).ToTitleCase());
                            }
                            else
                            {
                                RecommendedItems = new List<IRecommendedItem>();
                            }
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        SearchResults = new List<string>();
                        RecommendedItems = new List<IRecommendedItem>();
                    }
                }
            }
        }
        public void PerformSearch(string keyword, bool isSuggestion = false)
        {
            // The sale or clearance page is used only when the department matches the sale
            // identifiers and the UseSaleClearancePage setting is on; otherwise sale-event
            // departments and all others get a keyword search message.
            if (Department?.IsSaleClearanceDepartment(_valueProvider.NextUkSaleUrlIdentifiers) == true
                && _valueProvider.UseSaleClearancePage)
            {
                var formattedKeyword = FormatKeyword(keyword);
                // The category URL is the department API URL with "/navigation" removed plus a
                // search query: "x/navigation" becomes "x/search?Keyword=...". Clearance
                // departments get the clearance search type, and all others get the sale search
                // type.
                _messengerHub.PublishAsync(new CategorySelectedMessage($"{Department.ApiUrl.Replace("/navigation", string.Empty)}/search?Keyword={formattedKeyword}", Department.IsClearanceDepartment() ? SearchType.ClearanceKeyword : SearchType.SaleKeyword));
            }
            else if (Department?.IsSaleEventDepartment == true)
            {
                _messengerHub.PublishAsync(new PerformKeywordSearchMessage(keyword, searchType: SearchType.SaleEventKeyword, isSuggestion: isSuggestion));
            }
            else
            {
                _messengerHub.PublishAsync(new PerformKeywordSearchMessage(keyword, searchType: SearchType.Keyword, isSuggestion: isSuggestion));
            }
        }

        public static bool IsConfigurableProduct(IRecommendedItem recommendedItem)
        {
            // The method is static, so the session is resolved from the container at call time.
            var clientSession = Ioc.Default.GetRequiredService<IClientSession>();

            return clientSession.AppConfig.IsConfigurablePDP(recommendedItem.Url);
        }

        public static string GetConfigurableProductTargetUrl(IRecommendedItem recommendedItem)
        {
            string Keyword = null;
            if (null != recommendedItem)
            {
                // The lowercased URL is split on "homeware" and the second piece is kept:
                // "/en/homeware/abc" gives "/abc", and a URL without "homeware" gives null.
                Keyword = recommendedItem.Url.ToLower().Split("homeware", StringSplitOptions.None).ElementAtOrDefault(1);
            }
            // A null or empty piece is returned as it is, and otherwise the prefix is put back:
            // "/abc" becomes "homeware/abc".
            return Keyword.IsNullOrEmpty() ? Keyword : $"homeware{Keyword}";
        }

        private string FormatKeyword(string keyword)
        {
            // The replacement applies only when the session country code contains "gb" in any
            // case: "Bed & Bath" becomes "Bed and Bath", with the spaces kept as they were.
            if (keyword.Contains('&')
                && _clientSession.Country.CountryCode.Contains("gb", StringComparison.OrdinalIgnoreCase))
            {
                keyword = keyword.Replace("&", "and");
            }

            return keyword;
        }
    }
}
