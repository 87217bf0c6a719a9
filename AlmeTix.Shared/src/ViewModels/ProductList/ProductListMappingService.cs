/*
 * Turns search results into the view models used by the product list and the colour selector. Each
 * search item is classified as special event, special offer, sale, discounted or plain, using its
 * discount flag, search type, price history and the international setting. That class decides
 * which price formatter call produces the current and was prices. The favourites and star rating
 * flags are derived from the discounted and special event flags, so they must be computed after
 * pricing. Product, swatch and selector image URLs are formed by joining the given base URLs with
 * paths from the search item.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ProductColorSelector;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListMappingService : IProductListMappingService
    {
        private readonly IFeatureService _featureService;
        private readonly IProductListPriceFormatter _productListPriceFormatter;
        private readonly IInternationalService _internationalService;

        public ProductListMappingService(
            IFeatureService featureService,
            IProductListPriceFormatter productListPriceFormatter,
            IInternationalService internationalService)
        {
            _featureService = featureService;
            _productListPriceFormatter = productListPriceFormatter;
            _internationalService = internationalService;
        }

        /// <summary>
        /// Produces one item per search item, in input order. An empty input gives an empty list.
        /// </summary>
        public IList<ProductListItem> MapSearchResultsToProductListItems(IList<SearchItem> searchItems, string productImageBaseUrl, string colorImageBaseUrl)
        {
            var productListItems = new List<ProductListItem>();

            foreach (var searchItem in searchItems)
            {
                // Petite and tall are true whenever the matching alternative item number is
                // present, whatever its value.
                var productListItem = new ProductListItem
                {
                    ImageUrl = productImageBaseUrl + searchItem.SearchImage,
                    ItemNumber = searchItem.ItemNumber,
                    Title = searchItem.Name,
                    IsFavourite = searchItem.IsFavourite,
                    IsPetite = !string.IsNullOrWhiteSpace(searchItem.PetiteItemNumber),
                    IsTall = !string.IsNullOrWhiteSpace(searchItem.TallItemNumber),
                };

                // Blank or unparsable text counts as false, so "yes" gives false while "True"
                // gives true.
                productListItem.IsFurtherReductions = SafeParseBoolString(searchItem.FurtherReductions);
                productListItem.IsNewIn = SafeParseBoolString(searchItem.NewIn);

                if (IsSpecialEvent(searchItem))
                {
                    productListItem.IsSpecialEventItem = true;
                }
                if (IsSpecialOffer(searchItem))
                {
                    productListItem.IsSpecialOffer = true;
                }
                // Every special offer is also a sale item, so special offers are marked discounted
                // here too.
                if (IsSaleItem(searchItem) || searchItem.IsDiscount)
                {
                    productListItem.IsDiscountedItem = true;
                }

                // Both prices use the same classification as the flags above, so an item's flags
                // and prices stay consistent.
                productListItem.CurrentPrice = DetermineCurrentPrice(searchItem);
                productListItem.WasPrice = DetermineWasPrice(searchItem);

                // If an item is not IsDiscount (special offer / special event / sale), then each color will show prices from different start dates
                if (string.IsNullOrEmpty(productListItem.CurrentPrice))
                {
                    (productListItem.CurrentPrice, productListItem.WasPrice) = DeterminePricesFromHistory(searchItem);

                    // A was price found in history marks the item as discounted. That hides
                    // favourites and rating below unless the item is a special event.
                    if (!string.IsNullOrEmpty(productListItem.WasPrice))
                    {
                        productListItem.IsDiscountedItem = true;
                    }
                }

                if (!string.IsNullOrWhiteSpace(searchItem.Ratings?.AverageOverallRating))
                {
                    // The rating is parsed with the invariant culture, so "4.5" becomes 4.5 under
                    // any device locale. Unparsable text leaves AverageRating null and keeps the
                    // rating hidden.
                    if (double.TryParse(searchItem.Ratings?.AverageOverallRating, NumberStyles.Number, CultureInfo.InvariantCulture, out var averageRatingDouble))
                    {
                        productListItem.AverageRating = averageRatingDouble;
                    }
                }

                // The item's own colour is kept apart from the other colours, so that AllColors
                // can put it first.
                productListItem.Color = new ProductListItemColor
                {
                    ItemNumber = searchItem.ItemNumber,
                    Name = searchItem.Colour,
                    ImageUrl = colorImageBaseUrl + searchItem.SwatchImage,
                };

                foreach (var otherSearchItem in searchItem.Colours)
                {
                    var otherColor = new ProductListItemColor
                    {
                        ItemNumber = otherSearchItem.ItemNumber,
                        Name = otherSearchItem.Colour,
                        ImageUrl = colorImageBaseUrl + otherSearchItem.SwatchImage,
                    };
                    productListItem.OtherColors.Add(otherColor);
                }

                // The first set entry becomes the main item and the rest go to ItemSetOtherItems.
                // Three entries give one main item and two others.
                if (searchItem.SetItems.Any())
                {
                    var setItem = searchItem.SetItems.First();
                    var mainItem = new ProductListItemSetItem
                    {
                        ItemNumber = setItem.ItemNumber,
                        Title = setItem.Name,
                        Price = _productListPriceFormatter.GetItemSetItemPrice(setItem.Price),
                    };
                    productListItem.ItemSetMainItem = mainItem;

                    foreach (var setItem2 in searchItem.SetItems.Skip(1))
                    {
                        var itemSetItem = new ProductListItemSetItem
                        {
                            ItemNumber = setItem2.ItemNumber,
                            Title = setItem2.Name,
                            Price = _productListPriceFormatter.GetItemSetItemPrice(setItem2.Price),
                        };

                        productListItem.ItemSetOtherItems.Add(itemSetItem);
                    }

                    productListItem.IsItemSet = true;
                }

                // These two read IsDiscountedItem, IsSpecialEventItem and AverageRating, so they
                // must stay after pricing, the history fallback and rating parsing.
                productListItem.ShowIsFavourite = ShouldShowFavourites(productListItem);
                productListItem.ShowRating = ShowShowStarRating(productListItem);

                // Marks the item as real data, unlike the shared loading instance, which keeps
                // IsLoaded false.
                productListItem.IsLoaded = true;
                productListItems.Add(productListItem);
            }

            return productListItems;
        }

        /// <summary>
        /// The first entry is the search item itself, followed by each of its Colours in order,
        /// each priced on its own.
        /// </summary>
        public IList<ProductColorSelectListItem> MapSearchItemToProductColorSelectListItems(SearchItem searchItem, string colorSelectorImageBaseUrl, string colorSelectorFallbackImageBaseUrl)
        {
            var productColorSelectListItems = new List<ProductColorSelectListItem>();
            productColorSelectListItems.Add(CreateProductColor(searchItem, colorSelectorImageBaseUrl, colorSelectorFallbackImageBaseUrl));

            foreach (var otherSearchItem in searchItem.Colours)
            {
                productColorSelectListItems.Add(CreateProductColor(otherSearchItem, colorSelectorImageBaseUrl, colorSelectorFallbackImageBaseUrl));
            }

            return productColorSelectListItems;
        }

        public string GetTitleFromSearchItem(SearchItem searchItem)
        {
            // Removes the colour name plus a trailing space from the name: Name "Navy Midi Dress"
            // with Colour "Navy" gives "Midi Dress". Every occurrence is removed, not only a
            // leading one.
            return searchItem.Name.Replace(searchItem.Colour + " ", string.Empty);
        }

        private (string CurrentPrice, string WasPrice) DeterminePricesFromHistory(SearchItem searchItem)
        {
            return _productListPriceFormatter.GetHistoricalPrices(searchItem);
        }

        /// <summary>
        /// Returns true only for text that bool.TryParse reads as true, such as "true" in any
        /// letter case. Null, whitespace or anything else gives false.
        /// </summary>
        private bool SafeParseBoolString(string stringBool)
        {
            if (string.IsNullOrWhiteSpace(stringBool))
            {
                return false;
            }

            if (!bool.TryParse(stringBool, out var boolValue))
            {
                return false;
            }

            return boolValue;
        }

        private ProductColorSelectListItem CreateProductColor(SearchItem searchItem, string colorSelectorImageBaseUrl, string colorSelectorFallbackImageBaseUrl)
        {
            // ImageUrl stays null when no selector base URL is given. FallbackImageUrl is always
            // built, so a null fallback base yields just the image path.
            return new ProductColorSelectListItem
            {
                Color = searchItem.Colour,
                IsSpecialEvent = IsSpecialEvent(searchItem),
                CurrentPrice = DetermineCurrentPrice(searchItem),
                WasPrice = DetermineWasPrice(searchItem),
                ImageUrl = colorSelectorImageBaseUrl != null ? colorSelectorImageBaseUrl + searchItem.SearchImage : null,
                FallbackImageUrl = colorSelectorFallbackImageBaseUrl + searchItem.SearchImage,
                ItemNumber = searchItem.ItemNumber,
            };
        }

        /// <summary>
        /// Checks run in priority order: special event, special offer, sale, discount, plain. A
        /// special event is any discount outside international mode, so the discount branch is
        /// reached only for international discounted items that are not sale items.
        /// </summary>
        private string DetermineCurrentPrice(SearchItem searchItem)
        {
            string price;
            if (IsSpecialEvent(searchItem))
            {
                price = _productListPriceFormatter.GetSpecialEventCurrentPrice(searchItem);
            }
            else if (IsSpecialOffer(searchItem))
            {
                price = _productListPriceFormatter.GetSpecialOfferCurrentPrice(searchItem.ItemOptions);
            }
            else if (IsSaleItem(searchItem))
            {
                price = _productListPriceFormatter.GetSaleCurrentPrice(searchItem.ItemOptions);
            }
            else if (searchItem.IsDiscount)
            {
                price = _productListPriceFormatter.GetDiscountCurrentPrice(searchItem.Price);
            }
            else
            {
                // A plain price of exactly "0" yields an empty string, which makes the mapper fall
                // back to price history.
                if (searchItem.Price == "0")
                {
                    return string.Empty;
                }

                price = _productListPriceFormatter.GetPrice(searchItem.Price, searchItem.MinPrice);
            }

            return price;
        }

        /// <summary>
        /// Unlike DetermineCurrentPrice there is no special event branch, so a special event item
        /// that is not a sale item takes the discount was price.
        /// </summary>
        private string DetermineWasPrice(SearchItem searchItem)
        {
            var wasPrice = string.Empty;

            // This empty branch must stay ahead of the sale check. Every special offer is also a
            // sale item and would otherwise get a sale was price.
            if (IsSpecialOffer(searchItem))
            {
                // No was price for any special offer
            }
            else if (IsSaleItem(searchItem))
            {
                wasPrice = _productListPriceFormatter.GetSaleWasPrice(searchItem.ItemOptions, searchItem.History);
            }
            else if (searchItem.IsDiscount)
            {
                wasPrice = _productListPriceFormatter.GetDiscountWasPrice(searchItem.WasPrice);
            }

            return wasPrice;
        }

        private bool ShouldShowFavourites(ProductListItem item)
        {
            // The favourite marker shows for full-price items and for special events, and only
            // while the "Favourites" feature is active. A sale item that is not a special event
            // never shows it.
            return (!item.IsDiscountedItem || item.IsSpecialEventItem) && _featureService.IsFeatureActive("Favourites");
        }

        private bool ShowShowStarRating(ProductListItem item)
        {
            // Same rule as for favourites but without the feature flag: a discounted item hides
            // its rating unless it is a special event.
            if (item.IsDiscountedItem && !item.IsSpecialEventItem)
            {
                return false;
            }
            return item.AverageRating.HasValue;
        }

        private bool IsSaleItem(SearchItem searchItem)
        {
            return searchItem.SearchType == SearchType.ClearanceCategory ||
                    searchItem.SearchType == SearchType.ClearanceKeyword ||
                    searchItem.SearchType == SearchType.SaleCategory ||
                    searchItem.SearchType == SearchType.SaleKeyword;
        }

        private bool IsSpecialEvent(SearchItem searchItem)
        {
            // Reads the international setting at call time, so the same search item can be
            // classified differently if that setting changes between calls.
            return searchItem.IsDiscount && !_internationalService.IsInternational;
        }

        /// <summary>
        /// A missing History object counts the same as a missing PriceHistory, so sale items with
        /// no history at all are special offers as well.
        /// </summary>
        private bool IsSpecialOffer(SearchItem searchItem)
        {
            // Special Offers are sale items with no price history
            return IsSaleItem(searchItem) && (searchItem.History?.PriceHistory == null);
        }
    }
}
