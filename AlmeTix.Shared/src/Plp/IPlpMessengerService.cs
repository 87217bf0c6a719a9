using System;
using System.Collections.Generic;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.SizeSelection;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using SearchItem = AlmeTix.Shared.Models.SearchItem;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// An interface to provide a service to allow us to communicate events from our Plp page to the carrousel
    /// </summary>
    public interface IPlpMessengerService
    {
        /// <summary>
        /// Event when an item is added to the bag
        /// </summary>
        event EventHandler<AddedToBagEventArgs> AddedToBag;

        /// <summary>
        /// Event when a product is selected on the PLP
        /// </summary>
        /// <param name="searchItem">The clicked item</param>
        /// <param name="baseImageURL">The base URL for product images</param>
        /// <param name="hasEmbeddedProductInfo">Whether the product info is already embedded in the search response</param>
        /// <param name="isSaleEvent">Whether the current search is part of a sale</param>
        /// <param name="isBrandedMarkdown">Whether the product is part of a branded markdown</param>
        void ProductSelected(SearchItem searchItem, string baseImageURL, bool hasEmbeddedProductInfo, bool isSaleEvent, bool isBrandedMarkdown);

        /// <summary>
        /// Event when a product is selected on the PLP
        /// </summary>
        /// <param name="searchItem">The clicked item</param>
        /// <param name="colourway">The colourway of the item to navigate to directly</param>
        /// <param name="baseImageURL">The base URL for product images</param>
        /// <param name="hasEmbeddedProductInfo">Whether the product info is already embedded in the search response</param>
        /// <param name="isSaleEvent">Whether the current search is part of a sale</param>
        /// <param name="isBrandedMarkdown">Whether the product is part of a branded markdown</param>
        void ProductSelected(EpmPlpModels.SearchItem searchItem, EpmPlpModels.Colourway colourway, string baseImageURL, bool hasEmbeddedProductInfo, bool isSaleEvent, bool isBrandedMarkdown);

        /// <summary>
        /// Shows product peek
        /// </summary>
        /// <param name="searchItem">The clicked item</param>
        /// <param name="itemAddedToBagAction">An action that will occur if the item is added to the bag</param>
        /// <param name="isSaleEvent">Whether the product is part of a sale</param>
        /// <param name="isBrandedMarkdown">Whether the product is part of a branded markdown</param>
        /// <param name="searchType">Allows us to know if the search was facet or non-facet</param>
        void ProductPeek(SearchItem searchItem, Action<BagItem> itemAddedToBagAction, bool isSaleEvent, bool isBrandedMarkdown, SearchType searchType = SearchType.Category);

        /// <summary>
        /// Shows product peek
        /// </summary>
        /// <param name="searchItem">The clicked item</param>
        /// <param name="colourway">Colourway of the item to show in product peek</param>
        /// <param name="itemAddedToBagAction">An action that will occur if the item is added to the bag</param>
        /// <param name="isSaleEvent">Whether the product is part of a sale</param>
        /// <param name="isBrandedMarkdown">Whether the product is part of a branded markdown</param>
        /// <param name="searchType">Allows us to know if the search was facet or non-facet</param>
        void ProductPeek(EpmPlpModels.SearchItem searchItem, EpmPlpModels.Colourway colourway, Action<BagItem> itemAddedToBagAction, bool isSaleEvent, bool isBrandedMarkdown, SearchType searchType = SearchType.Category);

        /// <summary>
        /// Launches size selector
        /// </summary>
        /// <param name="sizeSelectedAction">An action that will occur if a size is selected</param>
        /// <param name="addToBagAction">An action that will occur if item gets added to the bag</param>
        /// <param name="itemInfoOptions">Property object containing the product color options and selected product item info option</param>
        /// <param name="productName">The product name from the product price response to display on the size selector</param>
        /// <param name="isFavourite">A nullable bool to determine whether the product is or is not favourited</param>
        /// <param name="toggleFavouritesAction">An action that will toggle it as a favourite</param>
        void SelectSize(Action<ItemInfoOption> sizeSelectedAction, Action<LaunchSizeSelectorMessage.AddToBagOptions> addToBagAction, ProductItemInfoOptions itemInfoOptions, string productName, bool? isFavourite = null, Action<object> toggleFavouritesAction = null);

        /// <summary>
        /// Add the product to bag
        /// </summary>
        /// <param name="product">The sales product to be added to the bag</param>
        void AddToBag(SaleEventPlpItem product);

        /// <summary>
        /// View the bag
        /// </summary>
        /// <param name="bagItem">The bag item</param>
        void ViewBag(MobileShoppingBagItem bagItem);

        /// <summary>
        /// Go to checkout page
        /// </summary>
        void Checkout();

        /// <summary>
        /// Go to the color selector
        /// </summary>
        /// <param name="itemNumber">Which item to view in the color selector</param>
        /// <param name="title">Color selector title</param>
        /// <param name="productColors">The item colors</param>
        void GoToColorSelector(string itemNumber, string title, IReadOnlyList<ColorPopupOption> productColors);

        /// <summary>
        /// This is called when source is scrolled
        /// </summary>
        /// <param name="verticalDelta">The change of the vertical scroll value</param>
        /// <param name="verticalOffset">The vertical scroll value</param>
        /// <param name="contentHeight">The scrollable content size</param>
        /// <param name="lastVisibleItemIndex">Last visible Item index</param>
        void ProductListDidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex);

        /// <summary>
        /// Launches max favourite items message
        /// </summary>
        void MaxFavouriteItems();

        /// <summary>
        /// Navigates to another PLP page
        /// </summary>
        /// <param name="deepLinkUrl">The deep link to navigate to</param>
        void GoToOsaPlp(string deepLinkUrl);
    }
}
