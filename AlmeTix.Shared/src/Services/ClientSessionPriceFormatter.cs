/*
 * Formats and parses price text using the currency held in the client session's content config.
 * Every formatting overload ends in a Currency.FormattedPrice call. Decimal inputs are first
 * written as invariant-culture text, and collections are reduced to their highest and lowest
 * values so they print as a range. When the session has no content config or currency, formatting
 * returns an empty string and GetCurrencySymbol returns null. Parsing keeps only digits, dots,
 * commas and minus signs, drops the commas, and reads the rest with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    public class ClientSessionPriceFormatter : IPriceFormatter
    {
        readonly IClientSession _clientSession;

        public ClientSessionPriceFormatter(IClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        public string GetCurrencySymbol() => _clientSession.ContentConfig?.Currency?.Symbol;

        public string FormatPrice(string price) => _clientSession.ContentConfig?.Currency?.FormattedPrice(price) ?? String.Empty;

        /// <summary>
        /// price is passed as both the first and the third argument, with minPrice between them,
        /// and zero decimals are not shown.
        /// </summary>
        public string FormatPrice(string price, string minPrice) => _clientSession.ContentConfig?.Currency?.FormattedPrice(price, minPrice, price, false) ?? string.Empty;
        public string FormatPrice(string price, bool showZeroDecimals = false) => _clientSession.ContentConfig?.Currency?.FormattedPrice(price, showZeroDecimals) ?? string.Empty;

        /// <summary>
        /// "min - max" when minPrice differs from price; read aloud, the range says "to".
        /// </summary>
        public string FormatPrice(string price, string minPrice, bool showZeroDecimals = false, bool isForAccessibility = false)
        {
            var formatted = _clientSession.ContentConfig?.Currency?.FormattedPrice(price, minPrice, price, showZeroDecimals) ?? string.Empty;
            // Only the exact " - " separator is replaced, so a formatted "£10 - £15" would read
            // "£10 to £15" for screen readers.
            return isForAccessibility ? formatted.Replace(" - ", " to ") : formatted;
        }

        public string FormatPrice(IEnumerable<string> prices, bool showZeroDecimals = false, bool isForAccessibility = false)
        {
            // Entries that cannot be read are dropped rather than failing the call. For example,
            // "£5", "n/a" and "£9" become 5 and 9, which are then formatted as a range through the
            // decimal collection overload.
            var values = prices?.Select(p => TryParse(p, out var value) ? value : (decimal?)null).Where(v => v.HasValue).Select(v => v.Value).ToList();
            // A null input, or one where no entry parses, gives an empty string.
            return values == null || values.Count == 0 ? string.Empty : FormatPrice(values, showZeroDecimals, isForAccessibility);
        }

        /// <summary>
        /// ToText writes the decimal with the invariant culture, so 12.5 becomes "12.5" whatever
        /// the device culture is.
        /// </summary>
        public string FormatPrice(decimal price, bool showZeroDecimals = false) => FormatPrice(ToText(price), showZeroDecimals);

        public string FormatPrice(decimal price, decimal minPrice, bool showZeroDecimals = false, bool isForAccessibility = false) =>
            FormatPrice(ToText(price), ToText(minPrice), showZeroDecimals, isForAccessibility);

        /// <summary>
        /// The lowest and highest of the prices as a range, or one price when they are equal.
        /// </summary>
        public string FormatPrice(IEnumerable<decimal> prices, bool showZeroDecimals = false, bool isForAccessibility = false)
        {
            var values = prices?.ToList();
            if (values == null || values.Count == 0)
            {
                return string.Empty;
            }

            // Max is passed as price and Min as minPrice. For example, 15, 10 and 12 give price 15
            // and minPrice 10, while 7, 7 gives two equal values.
            return FormatPrice(values.Max(), values.Min(), showZeroDecimals, isForAccessibility);
        }

        /// <summary>
        /// The amount in a price text such as "£1,234.50"; 0 when there is none.
        /// </summary>
        public decimal ParsePrice(string priceString) => TryParse(priceString, out var result) ? result : 0m;

        public bool TryParse(string s, out decimal result)
        {
            result = 0m;
            if (string.IsNullOrWhiteSpace(s))
            {
                return false;
            }

            // Keeps only digits, '.', ',' and '-', then removes the commas. For example,
            // "£1,234.50" becomes "1234.50" and parses to 1234.50.
            var digits = new string(s.Where(c => char.IsDigit(c) || c == '.' || c == ',' || c == '-').ToArray()).Replace(",", string.Empty);
            // If nothing numeric is left, such as "Free" stripped down to "", TryParse returns
            // false and result stays 0.
            return decimal.TryParse(digits, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Reads "£10 - £15" as 10 and 15, and a single price as one value.
        /// </summary>
        public bool TryParseRange(string priceRange, out IReadOnlyList<decimal> results)
        {
            var values = new List<decimal>();
            // results is bound to the list before any return, so callers always get a non-null
            // list, which is empty on failure.
            results = values;
            if (string.IsNullOrWhiteSpace(priceRange))
            {
                return false;
            }

            // The string is split on " - " and on a bare "-", so "£10 - £15" gives the parts "£10"
            // and "£15", and "£10" alone gives one part.
            foreach (var part in priceRange.Split(new[] { " - ", "-" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!TryParse(part, out var value))
                {
                    // Any part that cannot be read clears the values gathered so far, so a partial
                    // range is never returned.
                    values.Clear();
                    return false;
                }

                values.Add(value);
            }

            // Text made only of separators yields no parts, so the method returns false.
            return values.Count > 0;
        }

        private static string ToText(decimal value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
