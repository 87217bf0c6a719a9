/*
 * Builds each colour option's screen-reader label from its colour name and its current price,
 * formatted by the injected price formatter.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.ViewModels.ProductColorSelector
{
    public class ProductColorSelectorAccessibilityService : IProductColorSelectorAccessibilityService
    {
        readonly IPriceFormatter _priceFormatter;

        public ProductColorSelectorAccessibilityService(IPriceFormatter priceFormatter)
        {
            _priceFormatter = priceFormatter;
        }

        public void UpdateAccessibilityLabels(IEnumerable<ProductColorSelectListItem> colors)
        {
            foreach (var item in colors)
            {
                // Items are changed in place and any earlier label is overwritten. For example,
                // colour "Navy" gives "Navy, " followed by the formatted current price.
                item.AccessibilityLabel = item.Color + ", " + _priceFormatter.FormatPrice(item.CurrentPrice);
            }
        }
    }
}
