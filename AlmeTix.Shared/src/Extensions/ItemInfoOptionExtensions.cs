using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Extensions
{
    /// <summary>
    /// A size option's texts as the product page shows them.
    /// </summary>
    public static class ItemInfoOptionExtensions
    {
        public static string CurrentPriceformattedString(this ItemInfoOption option) => option?.FormattedPrice ?? option?.Price;

        public static string OriginalPriceFormattedString(this ItemInfoOption option) => option?.OriginalPrice;

        /// <summary>
        /// The price the option sells at now, offer included.
        /// </summary>
        public static string SpecialOfferPriceFormattedString(this ItemInfoOption option) => option.CurrentPriceformattedString();

        /// <summary>
        /// The size name, then its stock text (e.g. "10 - Only 2 left") when it has one.
        /// </summary>
        public static string AvailabilityFormattedString(this ItemInfoOption option, bool includeStock)
        {
            var stockText = option?.Stock?.Text;
            return includeStock && !string.IsNullOrEmpty(stockText) ? option.Name + " - " + stockText : option?.Name;
        }
    }
}
