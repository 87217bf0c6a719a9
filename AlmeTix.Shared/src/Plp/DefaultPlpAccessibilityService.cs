/*
 * Builds one screen-reader label per colour of each product-list item. It joins translated phrases
 * for title, price, discount, favourite state, item-set contents, rating and the number of other
 * colours. The translated templates are fetched once in the constructor and reused for every
 * product.
 */
using System.Collections.Generic;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Plp
{
    public class DefaultPlpAccessibilityService : IPlpAccessibilityService
    {
        protected string RatingText { get; }
        protected string WasText { get; }
        protected string OneOtherColorText { get; }
        protected string OtherColorsText { get; }
        protected string IsFavouriteText { get; }

        public DefaultPlpAccessibilityService(ITranslationProvider translationProvider)
        {
            RatingText = translationProvider.Translate("Rating");
            WasText = translationProvider.Translate("Was {0}");
            OneOtherColorText = translationProvider.Translate("one other colour available");
            OtherColorsText = translationProvider.Translate("{0} other colours available");
            IsFavouriteText = translationProvider.Translate("Is favourite");
        }

        /// <summary>
        /// Relabels every product in the sequence; it goes through the virtual single-product
        /// method, so overrides apply here too.
        /// </summary>
        public void UpdateAccessibilityLabels(IEnumerable<DefaultPlpItem> products)
        {
            foreach (var product in products)
            {
                UpdateAccessibilityLabel(product);
            }
        }

        /// <summary>
        /// Each colour gets its own label, and the order in which phrases are added is the order
        /// they are read out. Virtual so subclasses can change the wording or order.
        /// </summary>
        public virtual void UpdateAccessibilityLabel(DefaultPlpItem product)
        {
            foreach (var color in product.Colors)
            {
                NotNullOrEmptyStringCollection descriptions = new NotNullOrEmptyStringCollection()
                {
                    color.Title
                };

                // For an item set, the price comes from the product's current colour rather than
                // this colour. The main item's title also follows the colour title.
                if (product.IsItemSet)
                {
                    descriptions.Add(product.ItemSetMainItem?.Title);

                    descriptions.Add(product.CurrentColor?.CurrentPrice);
                }
                else
                {
                    descriptions.Add(color.CurrentPrice);
                }

                if (color.IsDiscountedItem)
                {
                    descriptions.Add(string.Format(WasText, color.WasPrice));
                }

                if (color.IsFavourite && color.ShowIsFavourite)
                {
                    descriptions.Add(IsFavouriteText);
                }

                // Each other item in the set adds its title and price, in collection order.
                if (product.IsItemSet)
                {
                    foreach (var otherItem in product.ItemSetOtherItems)
                    {
                        descriptions.Add(otherItem.Title);
                        descriptions.Add(otherItem.Price);
                    }
                }

                if (color.ShowRating)
                {
                    descriptions.Add($"{RatingText} {color.AverageRating}");
                }

                // Counts the colour being labelled too, so 3 colours reads "2 other colours
                // available". A single colour adds nothing.
                if (product.Colors.Count == 2)
                {
                    descriptions.Add(OneOtherColorText);
                }
                else if (product.Colors.Count > 2)
                {
                    descriptions.Add(string.Format(OtherColorsText, product.Colors.Count - 1));
                }

                // Phrases are comma-separated, e.g. "Red, £20, Rating 4.5".
                color.AccessibilityLabel = string.Join(", ", descriptions);
            }
        }
    }
}
