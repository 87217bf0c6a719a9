/*
 * Builds one spoken description per product list item by collecting its visible facts into a list
 * and joining them with ", ". The result is written to AccessibilityLabel, which raises
 * PropertyChanged. Translated phrases are looked up once in the constructor and reused for every
 * label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListAccessibilityService : IProductListAccessibilityService
    {
        private readonly string _ratingText;
        private readonly string _wasText;
        private readonly string _oneOtherColorText;
        private readonly string _otherColorsText;
        private readonly string _isFavouriteText;

        public ProductListAccessibilityService(ITranslationProvider translationProvider)
        {
            _ratingText = translationProvider.Translate("Rating");
            // "Was {0}" and "{0} other colors available" keep a placeholder that string.Format
            // fills later, so their translations must keep the same {0}.
            _wasText = translationProvider.Translate("Was {0}");
            _oneOtherColorText = translationProvider.Translate("one other color available");
            _otherColorsText = translationProvider.Translate("{0} other colors available");
            _isFavouriteText = translationProvider.Translate("Is favourite");
        }

        public void UpdateAccessibilityLabel(ProductListItem product)
        {
            // The parts always come in this order: title, main set item title, current price, was
            // price, favourite, the remaining set items with their prices, rating, then colour
            // count.
            var accessibilityLabel = new List<string>
            {
                product.Title
            };
            if (product.IsItemSet)
            {
                accessibilityLabel.Add(product.ItemSetMainItem.Title);
            }
            accessibilityLabel.Add(product.CurrentPrice);
            // The was price is read only for discounted items and is skipped when blank.
            if (product.IsDiscountedItem && !string.IsNullOrWhiteSpace(product.WasPrice))
            {
                accessibilityLabel.Add(string.Format(_wasText, product.WasPrice));
            }
            // Both flags are required, so a favourite whose favourite marker is hidden is not
            // announced.
            if (product.IsFavourite && product.ShowIsFavourite)
            {
                accessibilityLabel.Add(_isFavouriteText);
            }
            if (product.IsItemSet)
            {
                foreach (var itemSetItem in product.ItemSetOtherItems)
                {
                    accessibilityLabel.Add(itemSetItem.Title);
                    accessibilityLabel.Add(itemSetItem.Price);
                }
            }
            if (product.ShowRating)
            {
                // AverageRating is a nullable double formatted with the current culture. A null
                // value leaves just the rating word followed by a space.
                accessibilityLabel.Add($"{_ratingText} {product.AverageRating}");
            }
            // Zero other colours adds nothing, and exactly one uses the singular phrase. With 3,
            // the plural reads "3 other colors available" if the translation returns the key text.
            if (product.OtherColors.Count == 1)
            {
                accessibilityLabel.Add(_oneOtherColorText);
            }
            else if (product.OtherColors.Count > 1)
            {
                accessibilityLabel.Add(string.Format(_otherColorsText, product.OtherColors.Count));
            }
            // Example with untranslated keys: title "Dress", current price "20.00", two other
            // colours and no other facts give "Dress, 20.00, 2 other colors available".
            product.AccessibilityLabel = string.Join(", ", accessibilityLabel);
        }

        public void UpdateAccessibilityLabels(IEnumerable<ProductListItem> products)
        {
            foreach (var product in products)
            {
                UpdateAccessibilityLabel(product);
            }
        }
    }
}
