using System;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// The help centre the settings name (pref_zendeskbaseapiurl), as the other services' base
    /// addresses; without one, the UK help centre for "gb", the international one for every other country.
    /// </summary>
    public class ZendeskUrlProvider : IZendeskUrlProvider
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IClientSession _clientSession;
        private readonly IAppSettingsProvider _appSettingsProvider;

        public ZendeskUrlProvider(IAppValueProvider valueProvider, IClientSession clientSession, IAppSettingsProvider appSettingsProvider)
        {
            _valueProvider = valueProvider;
            _clientSession = clientSession;
            _appSettingsProvider = appSettingsProvider;
        }

        public string GetZendeskUrl() => _appSettingsProvider.ZendeskBaseApiUrl ??
            (string.Equals(_clientSession.Country?.CountryCode, "gb", StringComparison.OrdinalIgnoreCase)
                ? _valueProvider.ZendeskBaseUrl
                : _valueProvider.ZendeskBaseUrlInternational);
    }
}
