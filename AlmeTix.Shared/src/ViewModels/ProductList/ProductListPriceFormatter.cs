/*
 * Builds display strings for product-list prices from item options, price history and raw price
 * strings. Currency symbols and single-price formatting come from the injected price formatter,
 * numeric parsing for ordering comes from the format provider, and labels such as "Now" and
 * "Special Offer" come from the translation provider. Range methods order options by parsed price
 * and show either one price or a low-to-high range; the other methods mostly prefix or delegate.
 * Only the three providers are kept as state, so calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListPriceFormatter : IProductListPriceFormatter
    {
        private readonly IPriceFormatter _priceFormatter;
        private readonly IPriceFormatProvider _priceFormatProvider;
        private readonly ITranslationProvider _translationProvider;

        public ProductListPriceFormatter(IPriceFormatter priceFormatter,
            IPriceFormatProvider priceFormatProvider,
            ITranslationProvider translationProvider)
        {
            _priceFormatter = priceFormatter;
            _priceFormatProvider = priceFormatProvider;
            _translationProvider = translationProvider;
        }

        /// <summary>
        /// Returns an empty string for null, empty or whitespace input rather than a bare currency
        /// symbol; otherwise the symbol is prepended and the price is left as written.
        /// </summary>
        public string GetItemSetItemPrice(string price)
        {
            return !string.IsNullOrWhiteSpace(price) ? 
                _priceFormatter.GetCurrencySymbol() + price : 
                string.Empty;
        }

        /// <summary>
        /// Returns an empty string unless there is at least one option and the history has a price
        /// list; the history only gates the result, and its entries are not read.
        /// </summary>
        public string GetSaleWasPrice(IList<ItemInfoOption> itemOptions,
            ClearanceItemInfoItemHistory history)
        {
            var priceText = string.Empty;
            if (itemOptions != null && itemOptions.Any())
            {
                if (history?.PriceHistory != null)
                {
                    var wasPrice = string.Empty;
                    var currencySymbol = _priceFormatter.GetCurrencySymbol();
                    var optionsInDescendingOrder = itemOptions.OrderByDescending(arg => _priceFormatProvider.ParsePrice(arg.OriginalPrice));
                    var firstOption = optionsInDescendingOrder.First();
                    var lastOption = optionsInDescendingOrder.Last();
                    // If the highest and lowest original prices are the same string, one price is
                    // shown; otherwise the range runs lowest to highest with the symbol repeated.
                    // With symbol $ and options 25.50 and 10.00, wasPrice is "10.00 - $25.50" and
                    // the result is "$10 - $25.50".
                    if (firstOption != null && lastOption != null)
                    {
                        wasPrice = firstOption.OriginalPrice.Equals(lastOption.OriginalPrice) ?
                            firstOption.OriginalPrice :
                            lastOption.OriginalPrice + " - " + currencySymbol + firstOption.OriginalPrice;
                    }

                    // Every ".00" occurrence is removed, so whole amounts lose their decimals
                    // while prices such as 25.50 keep them.
                    priceText = currencySymbol + wasPrice.Replace(".00", string.Empty);
                }
            }

            return priceText;
        }

        /// <summary>
        /// Uses the same low-to-high logic as GetSaleWasPrice but over the current Price and
        /// without the history check; a null or empty option list gives an empty string.
        /// </summary>
        public string GetSaleCurrentPrice(IList<ItemInfoOption> itemOptions)
        {
            var priceText = string.Empty;
            if (itemOptions != null && itemOptions.Any())
            {
                var currentPrice = string.Empty;
                var currencySymbol = _priceFormatter.GetCurrencySymbol();
                var optionsInDescendingOrder = itemOptions.OrderByDescending(arg => _priceFormatProvider.ParsePrice(arg.Price));
                var firstOption = optionsInDescendingOrder.First();
                var lastOption = optionsInDescendingOrder.Last();
                // Equality is by raw string, so prices that parse to the same value but are
                // written differently, such as "10" and "10.00", still produce a range.
                currentPrice = firstOption.Price.Equals(lastOption.Price) ?
                    firstOption.Price :
                    lastOption.Price + " - " + currencySymbol + firstOption.Price;

                priceText = currencySymbol + currentPrice.Replace(".00", string.Empty);
            }

            return priceText;
        }

        /// <summary>
        /// When there are no options, the result is the translated label followed by a trailing
        /// space.
        /// </summary>
        public string GetSpecialOfferCurrentPrice(IList<ItemInfoOption> itemOptions)
        {
            return _translationProvider.Translate("Special Offer") + " " + GetSaleCurrentPrice(itemOptions);
        }

        /// <summary>
        /// Formats the search item's price through the price formatter, then puts the translated
        /// "Now" label in front through PrefixHelper.
        /// </summary>
        public string GetSpecialEventCurrentPrice(SearchItem searchItem)
        {
            return PrefixHelper.AddToStartOfLabel(_translationProvider.Translate("Now"), GetDiscountCurrentPrice(searchItem.Price));
        }

        /// <summary>
        /// Returns the input untouched, with no currency symbol or formatting applied.
        /// </summary>
        public string GetDiscountWasPrice(string price)
        {
            return price;
        }

        public string GetDiscountCurrentPrice(string price)
        {
            return _priceFormatter.FormatPrice(price);
        }

        public string GetPrice(string price, string minPrice)
        {
            return _priceFormatter.FormatPrice(price, minPrice);
        }

        /// <summary>
        /// The first item option supplies both prices when it has them, with OriginalPrice as the
        /// maximum and Price as the minimum. Each missing value falls back to price history sorted
        /// oldest first: the earliest entry's price becomes the maximum and the latest entry's
        /// price the minimum. Values that are still null become empty strings, and the others go
        /// through FormatPrice. The tuple is ordered min, then max.
        /// </summary>
        public (string minPrice, string maxPrice) GetHistoricalPrices(SearchItem searchItem)
        {
            // The ordering is deferred, so dates are parsed only when a fallback is reached;
            // Convert.ToDateTime then throws on a date string it cannot parse.
            var priceHistory = searchItem.History?.PriceHistory?.OrderBy(x => Convert.ToDateTime(x.Date));
            string maxPrice = searchItem.ItemOptions?.FirstOrDefault()?.OriginalPrice ?? priceHistory?.FirstOrDefault()?.Price;
            string minPrice = searchItem.ItemOptions?.FirstOrDefault()?.Price ?? priceHistory?.LastOrDefault()?.Price;
            maxPrice = maxPrice == null ? string.Empty : _priceFormatter.FormatPrice(maxPrice);
            minPrice = minPrice == null ? string.Empty : _priceFormatter.FormatPrice(minPrice);

            return (minPrice, maxPrice);
        }
    }
}
