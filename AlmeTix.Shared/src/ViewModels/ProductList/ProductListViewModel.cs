/*
 * Backs a paged product list. Incoming search results are mapped to list items on a pool thread,
 * appended after the items already loaded, and padded with up to 24 loading placeholders until the
 * reported total is reached. A single-slot semaphore applies batches one at a time, and a reset
 * counter lets ResetProducts make a batch that was still mapping discard its result. Raw search
 * items are kept alongside the mapped list because product details, favourites and the colour
 * selector look them up by item number. Favourite state is changed optimistically and kept in step
 * with the favourites service's change event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListViewModel : BaseViewModel, IProductListViewModel
    {
        const string AnalyticsCategoryFavourites = "Favourites";
        const string AnalyticsCategoryProduct = "Product";
        const string AnalyticsActionAddToFavourites = "Add to Favourites";
        const string AnalyticsActionRemoveFromFavourites = "Remove From Favourites";
        const string AnalyticsActionProductViewed = "Product Viewed";
        const string AnalyticsLabelFavourites = "ItemNumber: {0}, ItemDesc: {1}";
        const string AnalyticsLabelProduct = "ProductID: {0}, Source: SearchResultsPage";

        /// <summary>
        /// One shared list holding 24 references to the same loading item. Its Count caps how many
        /// placeholders can follow the loaded products.
        /// </summary>
        static readonly List<ProductListItem> s_loadingProducts = Enumerable.Repeat(ProductListItem.LoadingProductListItem, 24).ToList();

        /// <summary>
        /// The initial count of 1 means only one ProcessNewItemsAsync body runs at a time, and
        /// later batches wait for it to finish.
        /// </summary>
        readonly SemaphoreSlim _processQueueSemaphore = new SemaphoreSlim(1);

        readonly IProductListMessengerService _productListMessengerService;
        readonly IProductListMappingService _productListMappingService;
        readonly IFavouritesService _favouritesService;
        readonly IAnalyticsService _analyticsProvider;
        readonly IFirebaseStrings _firebaseStrings;
        readonly IProductListAccessibilityService _productListAccessibilityService;
        readonly IInternationalService _internationalService;
        readonly IAccessibilityService _accessibilityService;
        readonly ITranslationProvider _translationProvider;
        readonly IClientSession _clientSession;

        /// <summary>
        /// Every raw search item received since the last reset, in arrival order.
        /// </summary>
        readonly List<SearchItem> _searchItems = new List<SearchItem>();
        /// <summary>
        /// Stores CellTypeChanged subscribers through Xamarin.Forms' WeakEventManager, so
        /// subscribing does not keep them alive.
        /// </summary>
        readonly WeakEventManager _weakEventManager = new WeakEventManager();

        bool _showBranded;
        string _brandedTitle;
        string _brandedDescription;
        bool _isClearance;
        IProductListPageListener _productListPageListener;
        IProductListListener _productListListener;

        string _productImageBaseUrl;
        string _colorImageBaseUrl;
        string _colorSelectorImageBaseUrl;

        /// <summary>
        /// The largest total reported since the last reset. Between resets this value only grows.
        /// </summary>
        int _totalItems;
        /// <summary>
        /// Incremented by each reset that clears the list. A batch compares the value before and
        /// after mapping to tell whether its result has gone stale.
        /// </summary>
        int _resetVersion;

        public ProductListViewModel(
            IProductListMessengerService productListMessengerService,
            IProductListMappingService productListMappingService,
            IFavouritesService favouritesService,
            IAnalyticsService analyticsProvider,
            IProductListAccessibilityService productListAccessibilityService,
            IInternationalService internationalService,
            IAccessibilityService accessibilityService,
            ITranslationProvider translationProvider,
            IClientSession clientSession,
            IFirebaseStrings firebaseStrings)
        {
            _productListMessengerService = productListMessengerService;
            _productListMappingService = productListMappingService;
            _favouritesService = favouritesService;
            _analyticsProvider = analyticsProvider;
            _productListAccessibilityService = productListAccessibilityService;
            _internationalService = internationalService;
            _accessibilityService = accessibilityService;
            _translationProvider = translationProvider;
            _clientSession = clientSession;

            // Keeps IsFavourite on listed items in step with changes reported by the favourites
            // service.
            favouritesService.FavouriteChanged += FavouritesService_FavouriteChanged;
            _firebaseStrings = firebaseStrings;
        }

        public event EventHandler CellTypeChanged
        {
            add => _weakEventManager.AddEventHandler(value);
            remove => _weakEventManager.RemoveEventHandler(value);
        }

        /// <summary>
        /// Raised when a new batch contains set items or when IsClearance changes.
        /// </summary>
        public void RaiseCellTypeChanged()
        {
            _weakEventManager.HandleEvent(this, EventArgs.Empty, nameof(CellTypeChanged));
        }

        public string NewInText => _translationProvider.Translate("NEW IN");

        public bool ShowBranded
        {
            get => _showBranded;
            private set
            {
                _showBranded = value;
                // Change notification is raised on every set, even when the value is the same.
                OnPropertyChanged(() => ShowBranded);
            }
        }

        public string BrandedTitle
        {
            get => _brandedTitle;
            private set
            {
                _brandedTitle = value;
                OnPropertyChanged(() => BrandedTitle);
            }
        }

        public string BrandedDescription
        {
            get => _brandedDescription;
            private set
            {
                _brandedDescription = value;
                OnPropertyChanged(() => BrandedDescription);
            }
        }

        public int BrandedHeaderHeight { get; private set; }

        /// <summary>
        /// Starts as a copy of the 24 placeholders, so loading cells show before the first batch
        /// arrives.
        /// </summary>
        public IList<ProductListItem> Products { get; private set; } = new List<ProductListItem>(s_loadingProducts);
        
        public bool IsClearance
        {
            get => _isClearance;
            set
            {
                // Only a real change raises CellTypeChanged.
                if (_isClearance != value)
                {
                    _isClearance = value;
                    RaiseCellTypeChanged();
                }
            }
        }

        public bool IsScreenReaderEnabled => _accessibilityService.IsScreenReaderEnabled;

        /// <summary>
        /// Each read creates a new Command. GoToColorSelector's can-execute check is
        /// CanGoToColorSelector.
        /// </summary>
        public ICommand GoToProductDetails => new Command<string>(DoGoToProductDetails);
        public ICommand ToggleFavourite => new Command<string>(DoToggleFavourite);
        public ICommand GoToColorSelector => new Command<string>(DoGoToColorSelector, CanGoToColorSelector);
        public ICommand GetMoreProducts => new Command(async () => await DoGetMoreProducts());
        public ICommand ScrollToTop => new Command(ResetScroll);

        public void SetProductListListener(IProductListListener productListListener)
        {
            _productListListener = productListListener;
        }

        public void SetProductListPageListener(IProductListPageListener productListPageListener)
        {
            _productListPageListener = productListPageListener;
        }

        /// <summary>
        /// These URLs are read when a batch is mapped, so a batch mapped before this call uses
        /// whatever values were set at that time.
        /// </summary>
        public void SetImageUrls(string colorSelectorImageBaseUrl, string productImageBaseUrl, string colorImageBaseUrl)
        {
            _productImageBaseUrl = productImageBaseUrl;
            _colorImageBaseUrl = colorImageBaseUrl;
            _colorSelectorImageBaseUrl = colorSelectorImageBaseUrl;
        }

        public void UpdateBrandedState(bool isBranded, string brandedTitle, string brandedDescription)
        {
            ShowBranded = isBranded;
            BrandedTitle = brandedTitle;
            BrandedDescription = brandedDescription;
        }

        public void UpdateBrandedHeaderHeight(int brandedHeaderHeight)
        {
            // Notifies only on a real change of height.
            if (BrandedHeaderHeight != brandedHeaderHeight)
            {
                BrandedHeaderHeight = brandedHeaderHeight;
                OnPropertyChanged(nameof(BrandedHeaderHeight));
            }
        }

        public async Task UpdateProductsAsync(IList<SearchItem> newSearchItems, int totalItems)
        {
            // Null or empty batches are ignored and leave the total unchanged.
            if (newSearchItems?.Any() != true)
            {
                return;
            }

            // The total never shrinks before a reset. For example, a response reporting 40 after
            // one reporting 120 keeps 120.
            _totalItems = Math.Max(_totalItems, totalItems);

            await ProcessNewItemsAsync(newSearchItems).ConfigureAwait(false);
        }

        public void ResetProducts()
        {
            // An empty list means there is nothing to clear, so a repeated reset neither scrolls
            // nor bumps the version. The initial placeholders do count as items.
            if (!Products.Any())
            {
                return;
            }

            _productListPageListener?.ResetScroll();

            _totalItems = 0;
            // Bumping the version makes any batch still mapping drop its result instead of writing
            // over the cleared list.
            Interlocked.Increment(ref _resetVersion);

            // The bound list is replaced with a new empty one, without placeholders, rather than
            // cleared in place.
            Products = new List<ProductListItem>();
            _searchItems.Clear();

            OnPropertyChanged(() => Products);
        }

        public void ResetScroll()
        {
            _productListPageListener?.ResetScroll();
        }

        public void DidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex)
        {
            _productListMessengerService.ProductListDidScroll(verticalDelta, verticalOffset, contentHeight, lastVisibleItemIndex);
        }

        void FavouritesService_FavouriteChanged(object sender, FavouriteChangedEventArgs e)
        {
            var product = FindProduct(e.ItemNumber);

            if (product != null)
            {
                SetIsFavourite(product, e.IsFavourite);
            }
        }

        async Task ProcessNewItemsAsync(IList<SearchItem> newSearchItems)
        {
            // Waits for any earlier batch to finish, so each batch maps on top of the Products
            // list the previous batch produced.
            await _processQueueSemaphore.WaitAsync();

            try
            {
                // Captured before mapping so the comparison after the await can detect a reset
                // that happened in between.
                var version = Volatile.Read(ref _resetVersion);

                // Recorded before mapping. A reset during mapping clears these items again along
                // with the list.
                _searchItems.AddRange(newSearchItems);

                (List<ProductListItem> products, bool anyNewWasSet) = await MapItemsAsync(newSearchItems);

                // A reset happened while this batch was mapping, so its result, built from the old
                // Products, is thrown away.
                if (version != Volatile.Read(ref _resetVersion))
                {
                    return;
                }

                // The whole list is replaced rather than changed in place, and bound views learn
                // of it through RaiseAllPropertiesChanged below.
                Products = products;

                if (anyNewWasSet)
                {
                    RaiseCellTypeChanged();
                }

                RaiseAllPropertiesChanged();
            }
            finally
            {
                // Released in finally, so a batch that fails or is discarded does not block later
                // batches.
                _processQueueSemaphore.Release();
            }
        }

        Task<(List<ProductListItem>, bool)> MapItemsAsync(IList<SearchItem> newSearchItems)
        {
            // Mapping and label building run on a pool thread. Products is read there as well,
            // which is one reason batches are serialized by the semaphore.
            return Task.Run(() =>
            {
                var newItems = _productListMappingService.MapSearchResultsToProductListItems(newSearchItems, _productImageBaseUrl, _colorImageBaseUrl);
                _productListAccessibilityService.UpdateAccessibilityLabels(newItems);

                // Placeholders from the current list are dropped, and the new items are appended
                // after the loaded ones.
                var items = Products.Where(x => x.IsLoaded).Concat(newItems);

                // For example, with a total of 100, 48 loaded items and 24 new ones make 72, so
                // min(28, 24) gives 24 placeholders. With 90 items the count is 10. Once the items
                // reach the total, the count is zero or negative and no placeholders are added.
                var placeholderCount = Math.Min(_totalItems - items.Count(), s_loadingProducts.Count);

                if (placeholderCount > 0)
                {
                    items = items.Concat(s_loadingProducts.Take(placeholderCount));
                }

                // The flag reports whether any new item is a set item, which makes the caller
                // raise CellTypeChanged.
                return (items.ToList(), newItems.Any(x => x.IsItemSet));
            });
        }

        void DoGoToProductDetails(string itemNumber)
        {
            // A blank item number does nothing, not even the analytics event.
            if (string.IsNullOrWhiteSpace(itemNumber))
            {
                return;
            }

            // The product-viewed event is sent even when the item number is not among the raw
            // search items.
            _analyticsProvider.SendEventToFirebase(AnalyticsCategoryProduct, AnalyticsActionProductViewed, string.Format(AnalyticsLabelProduct, itemNumber));
            
            var selectItem = _searchItems.FirstOrDefault(p => p.ItemNumber == itemNumber);

            if (selectItem != null)
            {
                // Currency falls back to "GBP" when the session has no bag currency. The value is
                // the raw search item's price.
                var parameters = new Dictionary<object,object>
                {
                    [_firebaseStrings.Currency] = _clientSession?.CurrentSession?.Bag?.Currency ?? "GBP",
                    [_firebaseStrings.Value] = selectItem.Price
                };

                _analyticsProvider.SendEventToFirebase(_firebaseStrings.SelectItem, "PLP Selected Item", new List<SearchItem>() { selectItem }, parameters);
                
                // The discount flag only counts when the international service reports that the
                // app is not in international mode.
                var isDiscountOnWebProduct = selectItem.IsDiscount && !_internationalService.IsInternational;

                _productListMessengerService.ProductSelected(selectItem, _productImageBaseUrl, IsClearance, isDiscountOnWebProduct);
            }
        }

        void DoToggleFavourite(string itemNumber)
        {
            var product = FindProduct(itemNumber);

            if (product == null)
            {
                return;
            }

            // The favourite state flips immediately, before the service call. The lambda passed to
            // the service reverses the flip if the service invokes it.
            if (product.IsFavourite)
            {
                SetIsFavourite(product, false);
                _favouritesService.RemoveFromFavourites(product.ItemNumber, product.Title, () => SetIsFavourite(product, true));

                _analyticsProvider.SendEventToFirebase(AnalyticsCategoryFavourites, AnalyticsActionRemoveFromFavourites, string.Format(AnalyticsLabelFavourites, product.ItemNumber, product.Title));
            }
            else
            {
                // At the limit the state does not change, and the messenger is asked to report
                // that favourites are full.
                if (_favouritesService.HasMaxedFavourites())
                {
                    _productListMessengerService.MaxFavouriteItems();
                    return;
                }

                SetIsFavourite(product, true);
                // The raw item may be missing, in which case its brand, names, descriptions and
                // department are passed as null.
                var searchItem = _searchItems.FirstOrDefault(p => p.ItemNumber == itemNumber);
                _favouritesService.AddToFavourites(product.ItemNumber, product.Title, product.ImageUrl, product.CurrentPrice, searchItem?.Brand, searchItem?.ProductName,
                    searchItem?.TPStyleDescription, searchItem?.TPSearchDescription, () => SetIsFavourite(product, false), null, searchItem?.Department);

                _analyticsProvider.SendEventToFirebase(AnalyticsCategoryFavourites, AnalyticsActionAddToFavourites, string.Format(AnalyticsLabelFavourites, product.ItemNumber, product.Title));
            }
        }

        void SetIsFavourite(ProductListItem product, bool isFavourite)
        {
            // Unchanged values are skipped, so the accessibility label is rebuilt only on a real
            // change.
            if (product.IsFavourite != isFavourite)
            {
                product.IsFavourite = isFavourite;
                _productListAccessibilityService.UpdateAccessibilityLabel(product);
            }
        }

        /// <summary>
        /// A linear scan of the current Products that returns the first item whose ItemNumber
        /// matches, or null.
        /// </summary>
        ProductListItem FindProduct(string itemNumber)
        {
            int count = Products.Count;
            for (int i = 0; i < count; i++)
            {
                if (Products[i].ItemNumber == itemNumber)
                {
                    return Products[i];
                }
            }

            return null;
        }

        void DoGoToColorSelector(string itemNumber)
        {
            // First throws when the item number is not among the raw search items, so the raw item
            // must exist.
            var item = _searchItems.First(x => x.ItemNumber == itemNumber);
            var title = _productListMappingService.GetTitleFromSearchItem(item);
            var colors = _productListMappingService.MapSearchItemToProductColorSelectListItems(item, _colorSelectorImageBaseUrl, _productImageBaseUrl);

            _productListMessengerService.GoToColorSelector(itemNumber, title, colors);
        }

        /// <summary>
        /// Enabled only when the mapped item exists and has at least one other colour.
        /// </summary>
        bool CanGoToColorSelector(string itemNumber) => FindProduct(itemNumber)?.OtherColors?.Any() == true;

        async Task DoGetMoreProducts()
        {
            // With no list listener set, the task completes at once and nothing is loaded.
            await (_productListListener?.LoadMoreItems() ?? Task.CompletedTask);
        }
    }
}
