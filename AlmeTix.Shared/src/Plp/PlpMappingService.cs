using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ProductList;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Maps search results into product list tiles with the price, flag and image rules of
    /// ProductListMappingService: a tile's first colour is the search item itself, its other
    /// colourways follow, each with its own picture (the image name and resolution suffix on the
    /// product image base URL) and prices.
    /// </summary>
    public class PlpMappingService : ProductListMappingService, IPlpMappingService
    {
        /// <summary>
        /// The PLP price formatter is the product list's (PlpPriceFormatter is a ProductListPriceFormatter).
        /// </summary>
        public PlpMappingService(IFeatureService featureService, IPlpPriceFormatter plpPriceFormatter, IInternationalService internationalService)
            : base(featureService, (IProductListPriceFormatter)plpPriceFormatter, internationalService)
        {
        }

        public IList<DefaultPlpItem> MapSearchResultsToPlpItems(IList<SearchItem> searchItems, string productImageBaseUrl, string swatchImageBaseUrl, string resolutionSuffix, bool shouldShowColorChips)
        {
            return searchItems.Select(searchItem =>
            {
                var colours = new List<SearchItem> { searchItem }.Concat(searchItem.Colours).ToList();
                var listItems = MapSearchResultsToProductListItems(colours, productImageBaseUrl, swatchImageBaseUrl);
                var main = listItems[0];
                return new DefaultPlpItem
                {
                    ItemNumber = searchItem.ItemNumber,
                    Brand = searchItem.Brand,
                    Category = searchItem.Category,
                    ProductName = searchItem.ProductName,
                    TPStyleDescription = searchItem.TPStyleDescription,
                    TPSearchDescription = searchItem.TPSearchDescription,
                    IsItemSet = main.IsItemSet,
                    ItemSetMainItem = ToSetItem(main.ItemSetMainItem),
                    ItemSetOtherItems = main.ItemSetOtherItems.Select(ToSetItem).ToList(),
                    ShouldShowColorChips = shouldShowColorChips,
                    Colors = colours.Zip(listItems, (colour, item) => new PlpItemColor
                    {
                        Name = colour.Colour,
                        Title = item.Title,
                        Department = colour.Department,
                        ImageUrl = item.ImageUrl + resolutionSuffix,
                        CurrentPrice = item.CurrentPrice,
                        WasPrice = item.WasPrice,
                        AverageRating = colour.Ratings?.AverageOverallRating,
                        AccessibilityLabel = item.AccessibilityLabel,
                        IsDiscountedItem = item.IsDiscountedItem,
                        IsSpecialOffer = item.IsSpecialOffer,
                        IsBrandedMarkdownItem = item.IsSpecialEventItem,
                        IsFurtherReductions = item.IsFurtherReductions,
                        IsNewIn = item.IsNewIn,
                        IsPetite = item.IsPetite,
                        IsTall = item.IsTall,
                        IsFavourite = item.IsFavourite,
                        ShowIsFavourite = item.ShowIsFavourite,
                        ShowRating = item.ShowRating,
                        ImageViewMetaData = colour.ImageViewMetaData
                    }).ToList()
                };
            }).ToList();
        }

        IReadOnlyList<ColorPopupOption> IPlpMappingService.MapSearchItemToProductColorSelectListItems(SearchItem searchItem, string colorSelectorImageBaseUrl, string colorSelectorFallbackImageBaseUrl)
        {
            return MapSearchItemToProductColorSelectListItems(searchItem, colorSelectorImageBaseUrl, colorSelectorFallbackImageBaseUrl)
                .Select(c => new ColorPopupOption
                {
                    Color = c.Color,
                    CurrentPrice = c.CurrentPrice,
                    WasPrice = c.WasPrice,
                    FallbackImageUrl = c.FallbackImageUrl,
                    ImageUrl = c.ImageUrl,
                    ItemNumber = c.ItemNumber
                }).ToList();
        }

        private static PlpItemSetItem ToSetItem(ProductListItemSetItem setItem)
            => setItem == null ? null : new PlpItemSetItem { ItemNumber = setItem.ItemNumber, Title = setItem.Title, Price = setItem.Price };
    }
}
