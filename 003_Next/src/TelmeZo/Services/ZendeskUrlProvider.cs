using System;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// The UK help centre for "gb", the international one for every other country.
    /// </summary>
    public class ZendeskUrlProvider : IZendeskUrlProvider
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IClientSession _clientSession;

        public ZendeskUrlProvider(IAppValueProvider valueProvider, IClientSession clientSession)
        {
            _valueProvider = valueProvider;
            _clientSession = clientSession;
        }

        public string GetZendeskUrl() =>
            string.Equals(_clientSession.Country?.CountryCode, "gb", StringComparison.OrdinalIgnoreCase)
                ? _valueProvider.ZendeskBaseUrl
                : _valueProvider.ZendeskBaseUrlInternational;
    }
}
