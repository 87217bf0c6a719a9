using System;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Formats prices with the currency from the session's content config; without a config or
    /// currency it returns an empty string, and GetCurrencySymbol returns null.
    /// </summary>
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
        /// The price is passed twice, both as the price and as a later argument beside minPrice.
        /// </summary>
        public string FormatPrice(string price, string minPrice) => _clientSession.ContentConfig?.Currency?.FormattedPrice(price, minPrice, price, false) ?? string.Empty;
    }
}
