/*
 * Drives the lingerie pass results page. It reads the stored band size, cup size and chosen
 * lifestyles, builds one category search URL per lifestyle, and turns each catalogue response into
 * a titled recommendation list. InitAsync runs these steps in a fixed order: details, then
 * searches, then pills. Both later steps read the LingeriePassLifestyles that the first step sets,
 * and they also use the size fields and config response inherited from the base view model. The
 * commands publish navigation messages on the messenger hub and record analytics events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.Unicode;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.LingeriePass.Analytics;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.LingeriePass
{
    public class LingeriePassRecommendationViewModel : LingeriePassBaseViewModel, IHasTitle, INotifyPropertyChanged
    {
        private readonly ITPCatalogueProvider _catalogueprovider;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly ILoggingProvider _loggingProvider;
        private readonly IFirebaseStrings _firebaseStrings;
        private readonly IClientSession _clientSession;

        /// <summary>
        /// These backing fields go through SetProperty, so each change raises a property-change
        /// notification.
        /// </summary>
        private bool _showPills;
        private bool _showLifestylesLabel;
        private List<LingeriePassLifestyle> _lingeriePassLifestylePills;

        public ICommand ViewMoreCommand { get; set; }
        public ICommand ItemSelectionCommand { get; set; }
        public ICommand PillSelectedCommand { get; set; }
        public ICommand EditCommand { get; set; }

        /// <summary>
        /// Falls back to fixed text when there is no config response or it has no page title.
        /// </summary>
        public string Title => LingeriePassConfigResponse?.PageTitle ?? "Your Lingerie Pass";

        public bool IsResultPageInBackStack { get; set; }

        public bool ShowPills
        {
            get => _showPills;
            set => SetProperty(ref _showPills, value);
        }

        public bool ShowLifestylesLabel
        {
            get => _showLifestylesLabel;
            set => SetProperty(ref _showLifestylesLabel, value);
        }

        public List<LingeriePassLifestyle> LingeriePassLifestylePills
        {
            get => _lingeriePassLifestylePills;
            set => SetProperty(ref _lingeriePassLifestylePills, value);
        }

        public LingeriePassRecommendationViewModel(
            ITPCatalogueProvider catalogueprovider,
            IAnalyticsService analyticsService,
            IKeyValueStorageService keyValueStorageService,
            IFormsViewProvider formsViewProvider,
            IAppValueProvider appValueProvider,
            ITinyMessengerHub messengerHub,
            ILoggingProvider loggingProvider,
            IFirebaseStrings firebaseStrings,
            IClientSession clientSession)
            : base(analyticsService, keyValueStorageService, formsViewProvider, appValueProvider)
        {
            _loggingProvider = loggingProvider;
            _catalogueprovider = catalogueprovider;
            _messengerHub = messengerHub;
            _firebaseStrings = firebaseStrings;
            _clientSession = clientSession;
            // Each generic RelayCommand passes the bound command parameter to its handler as the
            // typed argument.
            ViewMoreCommand = new RelayCommand<MonetateRecommendationList>(ViewMoreCommandExecute);
            ItemSelectionCommand = new RelayCommand<MonetateProductFeed>(ItemSelectionCommandExecute);
            PillSelectedCommand = new RelayCommand<LingeriePassLifestyle>(PillSelectedCommandExecute);
            EditCommand = new RelayCommand(EditCommandExecute);
        }

        public override async Task InitAsync()
        {
            // This reloads details from local storage, so it overwrites any values set earlier
            // through SetLingeriePassDetails.
            await InitializeLingeriePassDetailsAsync();
            await InitializeSearchResponseAsync();
            PopulateLingeriePassLifeStylePills();
        }

        public void SetLingeriePassDetails(LingeriePassRecommendationMessage message)
        {
            BandSize = message.BandSize;
            CupSize = message.CupSize;
            Lifestyles = message.Lifestyles;
            // A null lifestyle list becomes an empty list.
            LingeriePassLifestyles = message.LingeriePassLifestyles ?? [];
        }

        private void EditCommandExecute()
        {
            // The flag is set before publishing so the details message carries true.
            IsResultPageInBackStack = true;
            // The publish is not awaited, so analytics is recorded without waiting for the message
            // to be delivered.
            _messengerHub.PublishAsync(new LingeriePassDetailsMessage
            {
                IsResultPageInBackStack = IsResultPageInBackStack
            });

            AnalyticsService.TrackEditDetailsSelected();
        }

        private void PillSelectedCommandExecute(LingeriePassLifestyle lifestyle)
        {
            // CupSize must be non-null because ToLower is called on it. A null BandSize is simply
            // concatenated as empty.
            if (LingeriePassConfigResponse != null && lifestyle?.SearchUrl != null && CupSize != null)
            {
                // With SearchUrl "everyday", BandSize "34" and CupSize "DD", the URL is the base
                // URL followed by "/everyday_size-34dd".
                var url = LingeriePassConfigResponse.BaseUrl + "/" + lifestyle.SearchUrl + "_size-" + BandSize + CupSize.ToLower();
                _messengerHub.PublishAsync(new CategorySelectedMessage(url, SearchType.Category, false));
                AnalyticsService.TrackSearchPillSelected(lifestyle.Title ?? string.Empty);
            }
        }

        private void ItemSelectionCommandExecute(MonetateProductFeed feed)
        {
            if (feed != null)
            {
                // Only the item number, source context and search type are supplied. Every other
                // argument is null or default.
                var message = new ProductSelectedMessage(
                    null,
                    feed?.ItemNumber,
                    null,
                    null,
                    null,
                    default,
                    null,
                    null,
                    SourceContextType.IntelRecs,
                    SearchType.Category);

                _messengerHub.PublishAsync(message);

                var additionalAttibutes = new Dictionary<object, object>
                {
                    { "list_name", "Lingerie Pass" }
                };

                // Falls back to "GBP" when there is no session, bag or bag currency.
                additionalAttibutes.Add(_firebaseStrings.Currency, _clientSession?.CurrentSession?.Bag?.Currency ?? "GBP");
                // A null price becomes an empty string.
                additionalAttibutes.Add(_firebaseStrings.Value, feed?.Price.ToString() ?? "");
                additionalAttibutes.Add(_firebaseStrings.ItemName, feed?.ProductTitle ?? "");
                // Quantity is always reported as 1.
                additionalAttibutes.Add(_firebaseStrings.Quantity, 1);
                additionalAttibutes.Add(_firebaseStrings.ItemBrand, feed.Brand ?? "");
                additionalAttibutes.Add(_firebaseStrings.ItemVariant, feed.Colour ?? "");
                additionalAttibutes.Add(_firebaseStrings.ItemId, feed.ItemNumber ?? "");
                additionalAttibutes.Add(_firebaseStrings.ItemCategory, feed.Category ?? "");

                var recommendedItems = new List<RecommendedItem>
                {
                    new (feed.ProductTitle ?? string.Empty, feed.ProductImage, string.Empty, feed.Price ?? 0, string.Empty, string.Empty, 0)
                };

                AnalyticsService.TrackLingeriePassItem(additionalAttibutes, recommendedItems);
            }
        }

        private void ViewMoreCommandExecute(MonetateRecommendationList recommendationList)
        {
            if (recommendationList != null)
            {
                // A list without a URL navigates with an empty string.
                _messengerHub.PublishAsync(new CategorySelectedMessage(recommendationList.Url ?? string.Empty, SearchType.Category, false));
                AnalyticsService.TrackViewMoreSelected(recommendationList?.Title?.text ?? string.Empty);
            }
        }

        private string BuildSearchUrl(string baseUrl, string searchUrl, string bandSize, string cupSize)
        {
            // Builds the same format as the pill URL but tolerates a null cup size.
            return baseUrl + "/" + searchUrl + "_size-" + bandSize + cupSize?.ToLower();
        }

        /// <summary>
        /// Returns null when any level of the response path is missing, and the caller then skips
        /// that lifestyle. A view-list analytics event is tracked for each list that is built.
        /// </summary>
        private MonetateRecommendationList ProcessResponse(SearchResponse response, string title, string searchUrl)
        {
            if (response?.Search?.SearchResults?.Items != null)
            {
                var monetateList = new MonetateRecommendationList
                {
                    Title = new MonetateTitle { text = title },
                    Items = response.Search.SearchResults.Items.Select(item =>
                        MapSearchItemToMonetateProductFeed(item, response.Search.SearchResults.StudioShotBaseUrl)).ToList(),
                    Url = searchUrl
                };

                AnalyticsService.TrackViewLingeriePassItemList(monetateList);

                return monetateList;
            }

            return null;
        }

        private async Task<MonetateRecommendationList> GetRecommendationListAsync(string searchUrl, string title)
        {
            var response = await _catalogueprovider.GetSearchResultsByCategory(searchUrl);
            return ProcessResponse(response, title, searchUrl);
        }

        private async Task InitializeSearchResponseAsync()
        {
            // Ensure LingeriePassLifestyles is initialized if null
            if (LingeriePassLifestyles == null)
            {
                await InitializeLingeriePassDetailsAsync();
            }

            // An exception from any lifestyle's request abandons every list gathered so far and
            // leaves RecommendedItems at its previous value.
            try
            {
                var recommendationLists = new List<MonetateRecommendationList>();

                if (LingeriePassLifestyles != null && LingeriePassConfigResponse != null)
                {
                    // The requests run one after another, in lifestyle order.
                    foreach (var lingeriePassLifestyle in LingeriePassLifestyles)
                    {
                        string url = BuildSearchUrl(LingeriePassConfigResponse.BaseUrl, lingeriePassLifestyle.SearchUrl, BandSize ?? string.Empty, CupSize ?? string.Empty);
                        var monetateList = await GetRecommendationListAsync(url, lingeriePassLifestyle.Title);

                        if (monetateList != null)
                        {
                            recommendationLists.Add(monetateList);
                        }
                    }
                }

                RecommendedItems = recommendationLists.ToList();
                // Pills are shown only when at least one recommendation list was built.
                ShowPills = recommendationLists.Any();
            }
            catch (Exception ex)
            {
                ShowPills = false;
                _loggingProvider.TrackError(GetType().Name, ex.Message, ex, nameof(InitializeSearchResponseAsync));
            }
        }


        private async Task InitializeLingeriePassDetailsAsync()
        {
            // Missing storage keys yield empty strings.
            CupSize = await KeyValueStorageService.LocalGetAsync("lingerie_passport_cup_size", string.Empty);
            BandSize = await KeyValueStorageService.LocalGetAsync("lingerie_passport_band_size", string.Empty);
            Lifestyles = await KeyValueStorageService.LocalGetAsync("lingerie_passport_lifestyle", string.Empty);
            LingeriePassLifestyles = new List<LingeriePassLifestyle>();

            if (string.IsNullOrEmpty(Lifestyles))
            {
                // With no saved lifestyles, every visible lifestyle is searched.
                LingeriePassLifestyles = VisibleLingeriePassLifestyles;
            }
            else
            {
                // Matching is a substring test on the stored text, so a title contained inside
                // another stored title also matches. Lifestyles is then rewritten as the matched
                // titles joined by ", ", in visible-list order.
                LingeriePassLifestyles = VisibleLingeriePassLifestyles.Where(s => Lifestyles.Contains(s.Title)).ToList();
                Lifestyles = string.Join(", ", LingeriePassLifestyles.Select(x => x.Title));
            }

            // If nothing matched, the join produces an empty string and the label stays hidden.
            ShowLifestylesLabel = !string.IsNullOrEmpty(Lifestyles);
        }

        private static MonetateProductFeed MapSearchItemToMonetateProductFeed(SearchItem item, string imageLink)
        {
            // ProductName is preferred over Name. Prices are parsed with the invariant culture,
            // and unparseable prices become null. The image link is prefixed with the studio-shot
            // base URL, and Category falls back to Department and then to an empty string.
            return new MonetateProductFeed
            {
                ProductTitle = !string.IsNullOrEmpty(item.ProductName) ? item.ProductName : item.Name,
                Description = item.SearchDescription ?? string.Empty,
                Price = double.TryParse(item.Price, NumberStyles.Any, CultureInfo.InvariantCulture, out var price) ? price : null,
                SalePrice = double.TryParse(item.MinPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out var salePrice) ? salePrice : null,
                ItemNumber = item.ItemNumber,
                ProductImage = imageLink + item.SearchImage,
                Link = item.Url,
                ProductType = item.ProductType,
                Id = item.ItemNumber,
                Url = item.Url,
                Colour = item.Colour,
                Brand = item.Brand,
                Category = item.Category ?? item.Department ?? string.Empty
            };
        }

        private void PopulateLingeriePassLifeStylePills()
        {
            // The pills are reset first so stale ones do not remain when there is no config
            // response.
            LingeriePassLifestylePills = [];

            if (LingeriePassConfigResponse != null)
            {
                // The pills are the configured lifestyles whose Id is not among the lifestyles
                // already searched.
                var filteredLifestyles = LingeriePassConfigResponse.Lifestyles
                    .Where(item => !LingeriePassLifestyles.Any(x => x.Id == item.Id));

                LingeriePassLifestylePills = filteredLifestyles.ToList();
            }
        }
    }
}
