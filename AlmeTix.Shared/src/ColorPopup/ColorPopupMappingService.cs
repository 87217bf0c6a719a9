/*
 * Turns custom color item view models into color popup options, one per input item and in input
 * order. It copies the color, price, stock, selection and item number, and keeps the item's own
 * image URL as the fallback image. It derives three values: a studio-shot image URL built from the
 * app's thumbnail base URL, a was-price, and a branded-markdown flag. Currency comes from the
 * client session's content config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.ColorPopup
{
    public class ColorPopupMappingService : IColorPopupMappingService
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IClientSession _clientSession;

        public ColorPopupMappingService(IAppValueProvider valueProvider, IClientSession clientSession)
        {
            _valueProvider = valueProvider;
            _clientSession = clientSession;
        }

        public IReadOnlyList<ColorPopupOption> MapCustomColorItemViewModelToProductColorPopupOption(IReadOnlyList<CustomColorItemViewModel> customColorItems)
        {
            var options = new List<ColorPopupOption>();

            // An empty input list yields an empty result list.
            foreach (var colorItem in customColorItems)
            {
                var colorPopupOption = new ColorPopupOption
                {
                    Color = colorItem.Item.Colour,
                    CurrentPrice = colorItem.Item.FormattedCost,
                    ImageUrl = GetStudioShotImageUrl(colorItem.Item.RawItemNumber),
                    FallbackImageUrl = colorItem.Item.ImageUrl,
                    ItemNumber = colorItem.Item.ItemNumber,
                    IsSelected = colorItem.IsSelected,
                    InStock = colorItem.Item.IsInStock,
                    WasPrice = DetermineWasPrice(colorItem.Item) ?? string.Empty,
                    IsBrandedMarkdownItem = IsBrandedMarkdown(colorItem.Item)

                };

                options.Add(colorPopupOption);
            }

            return options;
        }

        /// <summary>
        /// Joins the base URL, the raw item number and ".jpg" with no separator added, so the base
        /// must already end with any needed separator; for example, a base ending in a slash with
        /// item number 123 gives base + "123.jpg".
        /// </summary>
        private string GetStudioShotImageUrl(string rawItemNumber) =>
            _valueProvider.ProductThumbBaseImageUrl + rawItemNumber + ".jpg";

        /// <summary>
        /// A was-price is only produced when the item has at least one price-history entry. Then an
        /// explicit WasPrice wins, and otherwise the value is computed from the history in the
        /// session currency. Without history the result is null, which the mapper stores as an
        /// empty string.
        /// </summary>
        private string DetermineWasPrice(CustomColor color) =>
            (color.PriceHistory?.Any() == true) ? color.WasPrice ?? color.PriceHistory?.GetWasPriceFromPriceHistory(Currency) : null;

        /// <summary>
        /// Null when the session has no content config, and that null is passed on to the
        /// price-history lookup.
        /// </summary>
        private Currency Currency => _clientSession.ContentConfig?.Currency;

        /// <summary>
        /// True only when all three hold: the item is discounted, the value provider enables
        /// branded markdown, and the session country code is GB compared case-insensitively. A
        /// missing country gives false.
        /// </summary>
        private bool IsBrandedMarkdown(CustomColor searchItem) =>
            searchItem.IsDiscounted
            && _valueProvider.IsBrandedMarkdownSupported
            && string.Equals(_clientSession.Country?.CountryCode, "GB", StringComparison.OrdinalIgnoreCase);
    }
}
