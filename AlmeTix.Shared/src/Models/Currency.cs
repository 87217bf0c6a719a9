using System.Globalization;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The currency prices are shown in: its ISO code and the symbol written before amounts.
    /// </summary>
    public class Currency
    {
        public string Code { get; set; }
        public string Symbol { get; set; }

        /// <summary>
        /// The symbol and the amount with two decimals; a whole amount drops ".00" unless
        /// showZeroDecimal. Text that is not a number is shown as it is, after the symbol.
        /// </summary>
        public string FormattedPrice(string price, bool showZeroDecimal = false)
        {
            if (string.IsNullOrWhiteSpace(price))
            {
                return string.Empty;
            }

            if (!decimal.TryParse(price, NumberStyles.Any, CultureInfo.InvariantCulture, out var amount))
            {
                return Symbol + price.Trim();
            }

            return Symbol + FormatAmount(amount, showZeroDecimal);
        }

        public string FormattedPrice(double price, bool showZeroDecimal = false)
        {
            return Symbol + FormatAmount((decimal)price, showZeroDecimal);
        }

        /// <summary>
        /// A range "min - max" when the item's options differ in price, otherwise the price.
        /// </summary>
        public string FormattedPrice(string price, string minPrice, string maxPrice, bool showZeroDecimal = false)
        {
            if (!string.IsNullOrWhiteSpace(minPrice) && !string.IsNullOrWhiteSpace(maxPrice)
                && decimal.TryParse(minPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out var min)
                && decimal.TryParse(maxPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out var max)
                && min != max)
            {
                return FormattedPrice(minPrice, showZeroDecimal) + " - " + FormattedPrice(maxPrice, showZeroDecimal);
            }

            return FormattedPrice(price, showZeroDecimal);
        }

        private static string FormatAmount(decimal amount, bool showZeroDecimal)
        {
            var format = amount % 1 == 0 && !showZeroDecimal ? "N0" : "N2";
            return amount.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
