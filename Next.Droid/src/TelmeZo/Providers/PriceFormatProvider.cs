using System.Globalization;
using AlmeTix.Shared.Providers;

namespace TelmeZo.Providers
{
    /// <summary>
    /// Prices in the session's currency. A price given as text may carry a currency symbol or be a
    /// range ("20 - 30"); its first amount is the one parsed, and text with no amount parses as 0.
    /// </summary>
    public class PriceFormatProvider : IPriceFormatProvider
    {
        private readonly IClientSession _clientSession;

        public PriceFormatProvider(IClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        public decimal ParsePrice(string priceString)
        {
            var first = (priceString ?? string.Empty).Split('-')[0];
            var digits = new System.Text.StringBuilder();
            foreach (var c in first)
            {
                if (char.IsDigit(c) || c == '.')
                    digits.Append(c);
            }
            return decimal.TryParse(digits.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var price) ? price : 0m;
        }

        public string FormattedPrice(string price, bool showZeroDecimal = false) =>
            _clientSession.ContentConfig?.Currency?.FormattedPrice(price, showZeroDecimal) ?? price;
    }
}
