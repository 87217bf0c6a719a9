using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.PriceHistorySummary;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.WishList;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.ViewModels;
using EpmSearchItem = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchItem;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// The product list of a search: each page of search items is mapped into tiles and added,
    /// followed by loading tiles up to the search's total, which ask the host for the next page.
    /// Taps on a tile's colour open that colourway's product page or peek; sale-event tiles choose
    /// a size, go to the bag and the wish list. Navigation goes through the messenger service.
    /// </summary>
    public class PlpViewModel : BaseViewModel, IPlpViewModel
    {
        /// <summary>
        /// At most this many loading tiles follow the loaded ones, as in ProductListViewModel.
        /// </summary>
        private const int MaxLoadingItems = 24;

        private readonly SearchType _searchType;
        private readonly bool _shouldShowColorChips;
        private readonly IPlpMessengerService _plpMessengerService;
        private readonly IPlpMappingService _plpMappingService;
        private readonly IPlpMappingServiceV2 _plpMappingServiceV2;
        private readonly IPlpFavouritesService _plpFavouritesService;
        private readonly IPlpAccessibilityService _plpAccessibilityService;
        private readonly IAccessibilityService _accessibilityService;
        private readonly IInternationalService _internationalService;
        private readonly IWishListService _wishListService;
        private readonly IOsaPlpContext _osaPlpContext;
        private readonly IUspBannerService _uspBannerService;
        private readonly IBannerService _bannerService;
        private readonly IAppValueProvider _appValueProvider;
        private readonly IClientSession _clientSession;

        /// <summary>
        /// Pages are added one at a time, so two pages arriving together keep their order.
        /// </summary>
        private readonly SemaphoreSlim _pageSemaphore = new SemaphoreSlim(1);
        private readonly ProductCollection _products = new ProductCollection();
        private readonly Dictionary<DefaultPlpItem, SearchItem> _searchItems = new Dictionary<DefaultPlpItem, SearchItem>();
        private readonly Dictionary<DefaultPlpItem, EpmSearchItem> _searchItemsV2 = new Dictionary<DefaultPlpItem, EpmSearchItem>();

        private IPlpHostListener _hostListener;
        private IPlpPageListener _pageListener;
        private UspBannerViewModel _uspBannerViewModel;
        private SaleEventPlpItem _itemBeingAdded;
        private string _studioImageBaseUrl;
        private string _searchImageBaseUrl;
        private string _swatchImageBaseUrl;
        private string _resolutionSuffix = string.Empty;
        private int _totalItems;
        private bool _showAdvert;
        private bool _showBranded;
        private int _brandedHeaderHeight;
        private string _brandedTitle;
        private string _itemCountDescription;
        private int _getMoreProductsThreshold;
        private bool _isAddingToBag;
        private bool _showUspBanner;
        private bool _showQuickFilterImages;
        private IReadOnlyList<QuickFilter> _quickFilters = new List<QuickFilter>();
        private AddToBagNotificationDetails _addToBagNotification;
        private PriceHistorySummaryDetails _priceHistorySummary;

        public PlpViewModel(SearchType searchType, bool shouldShowColorChips,
            IPlpMessengerService plpMessengerService,
            IPlpMappingService plpMappingService,
            IPlpFavouritesService plpFavouritesService,
            IPlpAccessibilityService plpAccessibilityService,
            IAccessibilityService accessibilityService,
            IInternationalService internationalService,
            IWishListService wishListService,
            IOsaPlpContext osaPlpContext,
            IUspBannerService uspBannerService,
            IBannerService bannerService,
            IAppValueProvider appValueProvider,
            IClientSession clientSession,
            IPlpMappingServiceV2 plpMappingServiceV2 = null)
        {
            _searchType = searchType;
            _shouldShowColorChips = shouldShowColorChips;
            _plpMessengerService = plpMessengerService;
            _plpMappingService = plpMappingService;
            _plpMappingServiceV2 = plpMappingServiceV2;
            _plpFavouritesService = plpFavouritesService;
            _plpAccessibilityService = plpAccessibilityService;
            _accessibilityService = accessibilityService;
            _internationalService = internationalService;
            _wishListService = wishListService;
            _osaPlpContext = osaPlpContext;
            _uspBannerService = uspBannerService;
            _bannerService = bannerService;
            _appValueProvider = appValueProvider;
            _clientSession = clientSession;
            // The search page's screen name, under which the app config keeps the list's ad unit.
            ScreenName = "PLP";

            _plpMessengerService.AddedToBag += PlpMessengerService_AddedToBag;

            GoToPdpCommand = new RelayCommand<object>(GoToPdp);
            ProductPeekCommand = new RelayCommand<object>(ProductPeek);
            ToggleFavouriteCommand = new RelayCommand<object>(ToggleFavourite);
            GoToColorSelectorCommand = new RelayCommand<object>(GoToColorSelector);
            ShowPriceHistoryCommand = new RelayCommand<object>(p => { if (p is SaleEventPlpItem item) ShowPriceHistory(item); });
            SelectSizeCommand = new RelayCommand<object>(p => { if (p is SaleEventPlpItem item) SelectSize(item); });
            AddToBagCommand = new RelayCommand<object>(p => { if (p is SaleEventPlpItem item) AddToBag(item); });
            ToggleWishListCommand = new AsyncRelayCommand<object>(p => p is SaleEventPlpItem item ? ToggleWishListAsync(item) : Task.CompletedTask);
            ViewBagCommand = new RelayCommand(() => _plpMessengerService.ViewBag(null));
            CheckoutCommand = new RelayCommand(_plpMessengerService.Checkout);
            GetMoreProductsCommand = new AsyncRelayCommand(() => _hostListener?.LoadMoreItems() ?? Task.CompletedTask);
            QuickFilterSelected = new AsyncRelayCommand<QuickFilter>(f => _hostListener?.QuickFilterSelected(f, ShowQuickFilterImages) ?? Task.CompletedTask);
            GoToOsaPlpCommand = new RelayCommand<object>(p => _plpMessengerService.GoToOsaPlp(p as string));
        }

        #region Properties

        public IProductCollection Products => _products;

        public bool IsSaleEvent => _searchType.IsSaleEvent();

        public bool HasEmbeddedProductInfo { get; set; }

        public bool IsSofaUrl { get; set; }

        public bool IsScreenReaderEnabled => _accessibilityService.IsScreenReaderEnabled;

        public bool ShowBranded { get => _showBranded; private set => SetProperty(ref _showBranded, value); }

        public int BrandedHeaderHeight { get => _brandedHeaderHeight; private set => SetProperty(ref _brandedHeaderHeight, value); }

        public bool HasItemSetItems => _products.List.OfType<DefaultPlpItem>().Any(p => p.IsItemSet);

        /// <summary>
        /// Sets and single items together in the list, so tiles of both heights show.
        /// </summary>
        public bool HasMixedItems => HasItemSetItems && _products.List.OfType<DefaultPlpItem>().Any(p => !p.IsItemSet);

        public bool ShowQuickFilterImages { get => _showQuickFilterImages; private set => SetProperty(ref _showQuickFilterImages, value); }

        public string BannerUri => _bannerService.ProductListPageBannerUri;

        public string BrandedTitle { get => _brandedTitle; private set => SetProperty(ref _brandedTitle, value); }

        public string ItemCountDescription { get => _itemCountDescription; private set => SetProperty(ref _itemCountDescription, value); }

        public int GetMoreProductsThreshold { get => _getMoreProductsThreshold; set => SetProperty(ref _getMoreProductsThreshold, value); }

        public bool IsAddingToBag { get => _isAddingToBag; private set => SetProperty(ref _isAddingToBag, value); }

        public bool ShowUspBanner { get => _showUspBanner; private set => SetProperty(ref _showUspBanner, value); }

        public CmsBannerViewModel CmsBannerViewModel { get; } = new CmsBannerViewModel();

        public IReadOnlyList<QuickFilter> QuickFilters { get => _quickFilters; private set => SetProperty(ref _quickFilters, value); }

        public AddToBagNotificationDetails AddToBagNotification { get => _addToBagNotification; set => SetProperty(ref _addToBagNotification, value); }

        public PriceHistorySummaryDetails PriceHistorySummary { get => _priceHistorySummary; set => SetProperty(ref _priceHistorySummary, value); }

        public UspBannerViewModel UspBannerViewModel => _uspBannerViewModel ??= new UspBannerViewModel(_uspBannerService);

        #endregion

        #region Commands

        public ICommand GoToPdpCommand { get; }
        public ICommand ProductPeekCommand { get; }
        public ICommand ToggleFavouriteCommand { get; }
        public ICommand ShowPriceHistoryCommand { get; }
        public ICommand SelectSizeCommand { get; }
        public ICommand AddToBagCommand { get; }
        public ICommand ViewBagCommand { get; }
        public ICommand CheckoutCommand { get; }
        public ICommand GoToColorSelectorCommand { get; }
        public ICommand GetMoreProductsCommand { get; }
        public ICommand QuickFilterSelected { get; }
        public ICommand GoToOsaPlpCommand { get; }
        public ICommand ToggleWishListCommand { get; }

        #endregion

        public override Task InitAsync() => UspBannerViewModel.InitAsync();

        public void SetProductListHostListener(IPlpHostListener productListListener) => _hostListener = productListListener;

        public void SetProductListPageListener(IPlpPageListener productListPageListener) => _pageListener = productListPageListener;

        public void SetImageUrls(string studioImageBaseUrl, string searchImageBaseUrl, string swatchImageBaseUrl, string resolutionSuffix = "")
        {
            _studioImageBaseUrl = studioImageBaseUrl;
            _searchImageBaseUrl = searchImageBaseUrl;
            _swatchImageBaseUrl = swatchImageBaseUrl;
            _resolutionSuffix = resolutionSuffix ?? string.Empty;
        }

        /// <summary>
        /// An empty or missing page adds nothing. The total only grows, as in ProductListViewModel.
        /// </summary>
        public Task UpdateProductsAsync(IList<SearchItem> newSearchItems, int totalItems)
        {
            if (newSearchItems?.Any() != true)
            {
                return Task.CompletedTask;
            }

            var mapped = _plpMappingService.MapSearchResultsToPlpItems(newSearchItems, _searchImageBaseUrl, _swatchImageBaseUrl, _resolutionSuffix, _shouldShowColorChips);
            var tiles = mapped.Zip(newSearchItems, (item, searchItem) =>
            {
                var tile = IsSaleEvent ? ToSaleEventItem(item, searchItem) : item;
                _searchItems[tile] = searchItem;
                return tile;
            }).ToList();

            return AddPageAsync(tiles, totalItems);
        }

        /// <summary>
        /// The EPM search's page, mapped by the registered V2 mapping service; without one nothing
        /// is added.
        /// </summary>
        public Task UpdateProductsAsync(IList<EpmSearchItem> newSearchItemsV2, int totalItems)
        {
            if (newSearchItemsV2?.Any() != true || _plpMappingServiceV2 == null)
            {
                return Task.CompletedTask;
            }

            var mapped = _plpMappingServiceV2.MapSearchResultsToPlpItems(newSearchItemsV2, _searchImageBaseUrl, _swatchImageBaseUrl, _resolutionSuffix, _shouldShowColorChips);
            var tiles = mapped.Zip(newSearchItemsV2, (tile, searchItem) =>
            {
                _searchItemsV2[tile] = searchItem;
                return tile;
            }).ToList();

            return AddPageAsync(tiles, totalItems);
        }

        public void ResetProducts()
        {
            _products.Clear();
            _searchItems.Clear();
            _searchItemsV2.Clear();
            _totalItems = 0;
            OnPropertyChanged(nameof(Products));
        }

        public void ResetScroll(bool isAnimated) => _pageListener?.ResetScroll(isAnimated);

        public void ScrollToPosition(int position) => _pageListener?.ScrollToPosition(position);

        public void DidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex)
            => _plpMessengerService.ProductListDidScroll(verticalDelta, verticalOffset, contentHeight, lastVisibleItemIndex);

        public void UpdateBrandedState(bool isBranded, string brandedTitle, string itemCountDescription)
        {
            ShowBranded = isBranded;
            BrandedTitle = brandedTitle;
            ItemCountDescription = itemCountDescription;
        }

        public void UpdateBrandedHeaderHeight(int brandedHeaderHeight) => BrandedHeaderHeight = brandedHeaderHeight;

        /// <summary>
        /// Chips show their images only when every chip has one.
        /// </summary>
        public void UpdateQuickFilters(IReadOnlyList<QuickFilter> quickFilters)
        {
            QuickFilters = quickFilters ?? new List<QuickFilter>();
            ShowQuickFilterImages = QuickFilters.Count > 0 && QuickFilters.All(f => !string.IsNullOrWhiteSpace(f.ImageUrl));
        }

        public void UpdateCmsBanner(string cmsPageId) => CmsBannerViewModel.CmsPageId = cmsPageId;

        /// <summary>
        /// With on-screen advertising on, the next first page starts with the department's advert.
        /// </summary>
        public void SetGoogleAdData(string departmentCode)
        {
            if (_osaPlpContext.IsFeatureActive)
            {
                _osaPlpContext.SetCreativeInfo(GoogleAdUnitId, departmentCode);
                _showAdvert = true;
            }
        }

        /// <summary>
        /// The USP banner shows over a list with products, once its content is cached.
        /// </summary>
        public void UpdateUspBannerVisibility(IList<SearchItem> searchItems)
            => ShowUspBanner = searchItems?.Any() == true && UspBannerViewModel.CmsStorefrontViewModel != null;

        public void UpdateUspBannerVisibility(IList<EpmSearchItem> searchItems)
            => ShowUspBanner = searchItems?.Any() == true && UspBannerViewModel.CmsStorefrontViewModel != null;

        public void RaiseAbsoluteComponentViewModelsChanged() => OnPropertyChanged("AbsoluteComponentViewModels");

        private async Task AddPageAsync(IList<DefaultPlpItem> tiles, int totalItems)
        {
            await _pageSemaphore.WaitAsync();
            try
            {
                _totalItems = Math.Max(_totalItems, totalItems);
                _products.RemoveLoadingItems();

                if (_showAdvert && _products.List.Count == 0)
                {
                    _products.AddRange(new[] { _osaPlpContext.CreateOsaPlpItem() });
                }

                var isUkSaleClearance = _searchType.IsSaleClearance() && !_internationalService.IsInternational;
                foreach (var tile in tiles)
                {
                    tile.IsUkSaleClearance = isUkSaleClearance;
                }

                _plpAccessibilityService.UpdateAccessibilityLabels(tiles);
                _products.AddRange(tiles);

                var loadingCount = Math.Min(_totalItems - _products.List.OfType<DefaultPlpItem>().Count(), MaxLoadingItems);
                _products.AddRange(Enumerable.Range(0, Math.Max(0, loadingCount)).Select(_ => CreateLoadingItem()));

                OnPropertyChanged(nameof(Products));
                OnPropertyChanged(nameof(HasItemSetItems));
                OnPropertyChanged(nameof(HasMixedItems));
            }
            finally
            {
                _pageSemaphore.Release();
            }
        }

        private BasePlpItem CreateLoadingItem()
            => IsSaleEvent ? new LoadingSaleEventPlpItem() : _shouldShowColorChips ? new LoadingPlpColorChipsItem() : new LoadingPlpItem();

        /// <summary>
        /// A sale-event tile carries the item's sizes (its first chosen when it has only one) and
        /// composition, for choosing a size and adding to the bag from the list.
        /// </summary>
        private static SaleEventPlpItem ToSaleEventItem(DefaultPlpItem item, SearchItem searchItem) => new SaleEventPlpItem
        {
            ItemNumber = item.ItemNumber,
            Colors = item.Colors,
            Brand = item.Brand,
            Category = item.Category,
            ProductName = item.ProductName,
            TPStyleDescription = item.TPStyleDescription,
            TPSearchDescription = item.TPSearchDescription,
            IsItemSet = item.IsItemSet,
            ItemSetMainItem = item.ItemSetMainItem,
            ItemSetOtherItems = item.ItemSetOtherItems,
            ShouldShowColorChips = item.ShouldShowColorChips,
            Options = searchItem.ItemOptions,
            ActiveOption = searchItem.ItemOptions.Count == 1 ? searchItem.ItemOptions[0] : null,
            Composition = searchItem.Composition
        };

        /// <summary>
        /// The tile a command was given, with the colour it names: a colour of a tile, the tile
        /// itself (its current colour) or an item number.
        /// </summary>
        private (DefaultPlpItem Tile, int ColorIndex) FindTile(object parameter)
        {
            foreach (var tile in _products.List.OfType<DefaultPlpItem>())
            {
                if (parameter is PlpItemColor color && tile.Colors.IndexOf(color) is int index && index >= 0)
                {
                    return (tile, index);
                }

                if (ReferenceEquals(parameter, tile) || (parameter is string itemNumber && tile.ItemNumber == itemNumber))
                {
                    return (tile, tile.CurrentColorIndex);
                }
            }

            return (null, 0);
        }

        /// <summary>
        /// The search item of a tile's colour: the item itself first, then its other colours.
        /// </summary>
        private static SearchItem ColourSearchItem(SearchItem searchItem, int colorIndex)
            => colorIndex == 0 ? searchItem : searchItem.Colours.ElementAtOrDefault(colorIndex - 1) ?? searchItem;

        /// <summary>
        /// The colourway of a V2 tile's colour: the tile lists them by SearchPosition, as the
        /// mapping orders them; none when the item has no colourways.
        /// </summary>
        private static AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.Colourway TileColourway(EpmSearchItem searchItem, int colorIndex)
            => searchItem.Colourways?.OrderBy(c => c.SearchPosition).ElementAtOrDefault(colorIndex);

        private void GoToPdp(object parameter)
        {
            var (tile, colorIndex) = FindTile(parameter);
            if (tile == null)
            {
                return;
            }

            var isBrandedMarkdown = tile.Colors.ElementAtOrDefault(colorIndex)?.IsBrandedMarkdownItem ?? false;
            if (_searchItems.TryGetValue(tile, out var searchItem))
            {
                _plpMessengerService.ProductSelected(ColourSearchItem(searchItem, colorIndex), _searchImageBaseUrl, HasEmbeddedProductInfo, IsSaleEvent, isBrandedMarkdown);
            }
            else if (_searchItemsV2.TryGetValue(tile, out var searchItemV2))
            {
                _plpMessengerService.ProductSelected(searchItemV2, TileColourway(searchItemV2, colorIndex), _searchImageBaseUrl, HasEmbeddedProductInfo, IsSaleEvent, isBrandedMarkdown);
            }
        }

        private void ProductPeek(object parameter)
        {
            var (tile, colorIndex) = FindTile(parameter);
            if (tile == null)
            {
                return;
            }

            var isBrandedMarkdown = tile.Colors.ElementAtOrDefault(colorIndex)?.IsBrandedMarkdownItem ?? false;
            if (_searchItems.TryGetValue(tile, out var searchItem))
            {
                _plpMessengerService.ProductPeek(ColourSearchItem(searchItem, colorIndex), null, IsSaleEvent, isBrandedMarkdown, _searchType);
            }
            else if (_searchItemsV2.TryGetValue(tile, out var searchItemV2))
            {
                _plpMessengerService.ProductPeek(searchItemV2, TileColourway(searchItemV2, colorIndex), null, IsSaleEvent, isBrandedMarkdown, _searchType);
            }
        }

        /// <summary>
        /// A branded page's title goes with the favourite as its list name.
        /// </summary>
        private void ToggleFavourite(object parameter)
        {
            var (tile, _) = FindTile(parameter);
            if (tile == null)
            {
                return;
            }

            _plpFavouritesService.ToggleFavourite(tile, ShowBranded ? BrandedTitle : null);
            _plpAccessibilityService.UpdateAccessibilityLabel(tile);
        }

        private void GoToColorSelector(object parameter)
        {
            var (tile, _) = FindTile(parameter);
            if (tile == null)
            {
                return;
            }

            if (_searchItems.TryGetValue(tile, out var searchItem))
            {
                _plpMessengerService.GoToColorSelector(tile.ItemNumber, _plpMappingService.GetTitleFromSearchItem(searchItem),
                    _plpMappingService.MapSearchItemToProductColorSelectListItems(searchItem, _studioImageBaseUrl, _searchImageBaseUrl));
            }
            else if (_searchItemsV2.TryGetValue(tile, out var searchItemV2) && _plpMappingServiceV2 != null)
            {
                _plpMessengerService.GoToColorSelector(tile.ItemNumber, _plpMappingServiceV2.GetTitleFromSearchItem(searchItemV2),
                    _plpMappingServiceV2.MapSearchItemToProductColorSelectListItems(searchItemV2, _studioImageBaseUrl, _searchImageBaseUrl));
            }
        }

        private void ShowPriceHistory(SaleEventPlpItem item)
        {
            PriceHistorySummary = new PriceHistorySummaryDetails
            {
                PriceHistoryItems = (item.PriceHistory ?? new List<PriceHistory>())
                    .Select(h => new PriceHistorySummaryLineItem { Date = h.Date, Price = h.Price }).ToList()
            };
        }

        private static ProductItemInfoOptions ItemInfoOptions(SaleEventPlpItem item)
            => new ProductItemInfoOptions { IsSaleEventItem = true, Options = item.Options, ActiveOption = item.ActiveOption, RawItemNumber = item.ItemNumber };

        private void SelectSize(SaleEventPlpItem item)
        {
            _plpMessengerService.SelectSize(option => item.ActiveOption = option, _ => AddToBag(item), ItemInfoOptions(item), item.CurrentColor?.Title,
                _wishListService.IsInWishList(item.ItemNumber), _ => ToggleWishListAsync(item));
        }

        /// <summary>
        /// Without a chosen size the size selector opens first, and adds to the bag from there.
        /// </summary>
        private void AddToBag(SaleEventPlpItem item)
        {
            if (item.ActiveOption == null)
            {
                SelectSize(item);
                return;
            }

            _itemBeingAdded = item;
            IsAddingToBag = true;
            _plpMessengerService.AddToBag(item);
        }

        private void PlpMessengerService_AddedToBag(object sender, AddedToBagEventArgs e)
        {
            var item = _itemBeingAdded;
            if (item == null || e.Source != SourceContextType.SaleEvent)
            {
                return;
            }

            _itemBeingAdded = null;
            IsAddingToBag = false;

            if (e.Success)
            {
                AddToBagNotification = new AddToBagNotificationDetails
                {
                    Brand = item.Brand,
                    Description = item.CurrentColor?.Title,
                    SizeDescription = item.ActiveOption?.Name,
                    Price = item.ActiveOption?.FormattedPrice ?? item.CurrentColor?.CurrentPrice,
                    ImageUrl = item.CurrentColor?.ImageUrl,
                    BagItemCount = _clientSession.CurrentSession?.SaleEventSessionBag?.ItemCount ?? 0,
                    Duration = _appValueProvider.PdpAddToBagNotificationDuration
                };
            }
        }

        private Task ToggleWishListAsync(SaleEventPlpItem item)
        {
            var wishListItem = new WishListItem
            {
                ItemNumber = item.ItemNumber,
                Name = item.CurrentColor?.Title,
                Brand = item.Brand,
                ImageUrl = item.CurrentColor?.ImageUrl,
                Price = item.CurrentColor?.CurrentPrice,
                ActiveOption = item.ActiveOption,
                ItemOptions = ItemInfoOptions(item)
            };

            return _wishListService.IsInWishList(item.ItemNumber) ? _wishListService.RemoveItemAsync(wishListItem) : _wishListService.AddItemAsync(wishListItem);
        }
    }
}
