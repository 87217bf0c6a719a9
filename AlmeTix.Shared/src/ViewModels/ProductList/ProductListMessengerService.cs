/*
 * Turns product-list user actions into messages on a shared TinyMessenger hub, which is the only
 * dependency and is supplied through the constructor. Product selection picks one of three message
 * shapes depending on the item kind, and builds a clearance payload from the search item when
 * needed. Scrolling is published synchronously, while selection, colour-selector launch and the
 * favourites-full alert are published asynchronously. No state is held besides the hub.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ViewModels.ProductColorSelector;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListMessengerService : IProductListMessengerService
    {
        private readonly ITinyMessengerHub _messenger;

        public ProductListMessengerService(ITinyMessengerHub messenger)
        {
            _messenger = messenger;
        }

        /// <summary>
        /// The special-event flag is tested before the clearance flag, so an item marked as both is
        /// sent as a special event by item number. Both flagged branches publish nothing when
        /// baseImageURL is null or empty, so the tap is dropped without notice; only ordinary items
        /// are published unconditionally.
        /// </summary>
        public void ProductSelected(SearchItem searchItem, string baseImageURL, bool isPlpClearanceItem, bool isSpecialEventItem)
        {
            if (isSpecialEventItem)
            {
                if (!string.IsNullOrEmpty(baseImageURL))
                {
                    _messenger.PublishAsync(new ProductSelectedMessage(itemNumber: searchItem.ItemNumber,
                        sourceContext: SourceContextType.SearchResultsPage,
                        searchType: SearchType.Category,
                        isSpecialEventItem: isSpecialEventItem));
                }
            }
            else if (isPlpClearanceItem)
            {
                if (!string.IsNullOrEmpty(baseImageURL))
                {
                    // Clearance items carry a full ClearanceItemInfoItem built from the search
                    // item rather than just the item number, with isSpecialEventItem forced to
                    // false.
                    _messenger.PublishAsync(new ProductSelectedMessage(clearanceItem: CreateClearanceItemInfoItemFromSearchItem(searchItem, baseImageURL),
                        sourceContext: SourceContextType.SearchResultsPage,
                        searchType: SearchType.Category,
                        isSpecialEventItem: false));
                }
            }
            else
            {
                _messenger.PublishAsync(new ProductSelectedMessage(itemNumber: searchItem.ItemNumber,
                    sourceContext: SourceContextType.SearchResultsPage,
                    searchType: SearchType.Category,
                    isSpecialEventItem: false));
            }
        }

        /// <summary>
        /// Wraps the item number, title and colour options into one LaunchColorSelectorMessage; the
        /// list reference is passed through as given.
        /// </summary>
        public void GoToColorSelector(string itemNumber, string title, IList<ProductColorSelectListItem> productColors)
        {
            var colorSelectorMessage = new LaunchColorSelectorMessage
            {
                ItemNumber = itemNumber,
                Title = title,
                ProductColors = productColors
            };
            _messenger.PublishAsync(colorSelectorMessage);
        }

        public void ProductListDidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex)
        {
            var dataModel = new ProductListScrolledMessage
            {
                VerticalDelta = verticalDelta,
                VerticalOffset = verticalOffset,
                ContentHeight = contentHeight,
                LastVisibleItemIndex = lastVisibleItemIndex
            };

            // Publish, unlike the PublishAsync calls in the other methods, delivers to subscribers
            // before this method returns, so they handle each scroll position in order.
            _messenger.Publish(dataModel);
        }

        /// <summary>
        /// Publishes an alert request of type FavouritesFull; what the alert shows is decided by
        /// whoever subscribes to DisplayAlertMessage.
        /// </summary>
        public void MaxFavouriteItems()
        {
            _messenger.PublishAsync(new DisplayAlertMessage
            {
                AlertType = AlertType.FavouritesFull
            });
        }

        /// <summary>
        /// Copies the search item's fields into a clearance item and attaches media rooted at
        /// baseImageURL. Sale and SaleZoom are the allowed image types, and there is one ShotView
        /// media item whose file name is the search image and whose name is the item number.
        /// </summary>
        private ClearanceItemInfoItem CreateClearanceItemInfoItemFromSearchItem(SearchItem searchItem, string baseImageURL)
        {
            var clearanceItem = new ClearanceItemInfoItem
            {
                ApiUrl = searchItem.ApiUrl,
                Composition = searchItem.Composition,
                FurtherReductions = searchItem.FurtherReductions
            };
            // When the search item has no history, History is left at its default value instead of
            // being set to an empty history object.
            if (searchItem.History != null)
            {
                clearanceItem.History = new ClearanceItemInfoItemHistory
                {
                    PriceHistory = searchItem.History?.PriceHistory,
                };
            }
            clearanceItem.ItemNumber = searchItem.ItemNumber;
            clearanceItem.ItemOptions = searchItem.ItemOptions;
            clearanceItem.Name = searchItem.Name;
            clearanceItem.Url = searchItem.Url;
            clearanceItem.Media = new ShotMedia
            {
                ImageBaseUrl = baseImageURL,
                ValidImageTypes = new List<string>
                {
                    ValidImageType.Sale.ToString(),
                    ValidImageType.SaleZoom.ToString()
                },
                MediaItems = new List<MediaItem>
                {
                    new MediaItem
                    {
                        FileName = searchItem.SearchImage,
                        Name = searchItem.ItemNumber,
                        Type = ValidImageType.ShotView.ToString()
                    }
                }
            };
            return clearanceItem;
        }
    }
}
