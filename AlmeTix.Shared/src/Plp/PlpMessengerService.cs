using System;
using System.Collections.Generic;
using System.Linq;
using TinyMessenger;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.ViewModels.ProductColorSelector;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using SearchItem = AlmeTix.Shared.Models.SearchItem;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Sends the product list's events through the hub, as the search results page's, or the sale
    /// event's for sale items, and passes bag results back through AddedToBag.
    /// </summary>
    public class PlpMessengerService : IPlpMessengerService
    {
        private readonly ITinyMessengerHub _messenger;

        public event EventHandler<AddedToBagEventArgs> AddedToBag;

        public PlpMessengerService(ITinyMessengerHub messenger)
        {
            _messenger = messenger;
            _messenger.Subscribe<AddedToBagMessage>(message => AddedToBag?.Invoke(this, new AddedToBagEventArgs(message.Success, message.BagItems, message.Source)));
        }

        private static SourceContextType Source(bool isSaleEvent) => isSaleEvent ? SourceContextType.SaleEvent : SourceContextType.SearchResultsPage;

        /// <summary>
        /// With its product info embedded in the search answer, the product is sent whole, so its
        /// page needs no further lookup.
        /// </summary>
        public void ProductSelected(SearchItem searchItem, string baseImageURL, bool hasEmbeddedProductInfo, bool isSaleEvent, bool isBrandedMarkdown)
        {
            var clearanceItem = hasEmbeddedProductInfo
                ? new ClearanceItemInfoItem
                {
                    ItemNumber = searchItem.ItemNumber,
                    Name = searchItem.Name,
                    Brand = searchItem.Brand,
                    Url = searchItem.Url,
                    ApiUrl = searchItem.ApiUrl,
                    Composition = searchItem.Composition,
                    FurtherReductions = searchItem.FurtherReductions,
                    History = searchItem.History,
                    ItemOptions = searchItem.ItemOptions
                }
                : null;

            _messenger.PublishAsync(new ProductSelectedMessage(Source(isSaleEvent), searchItem.ItemNumber, clearanceItem, searchItem.SearchType,
                isSpecialEventItem: isBrandedMarkdown, image: baseImageURL + searchItem.SearchImage));
        }

        public void ProductSelected(EpmPlpModels.SearchItem searchItem, EpmPlpModels.Colourway colourway, string baseImageURL, bool hasEmbeddedProductInfo, bool isSaleEvent, bool isBrandedMarkdown)
        {
            _messenger.PublishAsync(new ProductSelectedMessage(Source(isSaleEvent), colourway?.ItemNumber ?? searchItem.ItemNumber, isSpecialEventItem: isBrandedMarkdown));
        }

        public void ProductPeek(SearchItem searchItem, Action<BagItem> itemAddedToBagAction, bool isSaleEvent, bool isBrandedMarkdown, SearchType searchType = SearchType.Category)
        {
            _messenger.PublishAsync(new ProductPeekMessage(searchItem.ItemNumber, searchItem.Name, itemAddedToBagAction, searchItem.SearchImage, Source(isSaleEvent), searchType));
        }

        public void ProductPeek(EpmPlpModels.SearchItem searchItem, EpmPlpModels.Colourway colourway, Action<BagItem> itemAddedToBagAction, bool isSaleEvent, bool isBrandedMarkdown, SearchType searchType = SearchType.Category)
        {
            _messenger.PublishAsync(new ProductPeekMessage(colourway?.ItemNumber ?? searchItem.ItemNumber, colourway?.Title ?? searchItem.Title, itemAddedToBagAction, null, Source(isSaleEvent), searchType));
        }

        public void SelectSize(Action<ItemInfoOption> sizeSelectedAction, Action<LaunchSizeSelectorMessage.AddToBagOptions> addToBagAction, ProductItemInfoOptions itemInfoOptions, string productName, bool? isFavourite = null, Action<object> toggleFavouritesAction = null)
        {
            _messenger.PublishAsync(new LaunchSizeSelectorMessage(sizeSelectedAction, addToBagAction, isSideAddToBagClicked: false, hasSizeGuide: false, productName,
                productItemInfoOptions: itemInfoOptions, isFavourite: isFavourite, toggleHeartAction: toggleFavouritesAction));
        }

        /// <summary>
        /// One of the item's chosen size, at its current price.
        /// </summary>
        public void AddToBag(SaleEventPlpItem product)
        {
            double.TryParse(product.ActiveOption?.Price, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var price);
            var bagItem = new BagItem
            {
                ItemName = product.CurrentColor?.Title,
                ItemNumber = product.ItemNumber,
                Brand = product.Brand,
                OptionNumber = product.ActiveOption?.SaleEventOptionSizeCode ?? product.ActiveOption?.OptionNumber,
                Price = price,
                Quantity = 1
            };
            _messenger.PublishAsync(new AddToBagMessage(bagItem, openShoppingBag: false, SourceContextType.SaleEvent));
        }

        public void ViewBag(MobileShoppingBagItem bagItem) => _messenger.PublishAsync(new ViewShoppingBagMessage(bagItem));

        public void Checkout() => _messenger.PublishAsync(new CheckoutMessage());

        public void GoToColorSelector(string itemNumber, string title, IReadOnlyList<ColorPopupOption> productColors)
        {
            _messenger.PublishAsync(new LaunchColorSelectorMessage
            {
                ItemNumber = itemNumber,
                Title = title,
                ProductColors = productColors?.Select(c => new ProductColorSelectListItem
                {
                    Color = c.Color,
                    CurrentPrice = c.CurrentPrice,
                    WasPrice = c.WasPrice,
                    FallbackImageUrl = c.FallbackImageUrl,
                    ImageUrl = c.ImageUrl,
                    ItemNumber = c.ItemNumber
                }).ToList()
            });
        }

        /// <summary>
        /// Published at once, so listeners move with the list as it scrolls.
        /// </summary>
        public void ProductListDidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex)
        {
            _messenger.Publish(new ProductListScrolledMessage
            {
                VerticalDelta = verticalDelta,
                VerticalOffset = verticalOffset,
                ContentHeight = contentHeight,
                LastVisibleItemIndex = lastVisibleItemIndex
            });
        }

        public void MaxFavouriteItems() => _messenger.PublishAsync(new DisplayAlertMessage { AlertType = AlertType.FavouritesFull });

        public void GoToOsaPlp(string deepLinkUrl) => _messenger.PublishAsync(new DeepLinkMessage(deepLinkUrl));
    }
}
