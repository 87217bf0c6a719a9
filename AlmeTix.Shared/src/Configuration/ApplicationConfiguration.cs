/*
 * Holds application-wide configuration, mostly plain settable strings, with a few getters that
 * supply defaults or cache derived values. The currency symbol and ISO currency code are computed
 * lazily, from the current UI culture or the session country, and cached in fields. Both currency
 * members are marked obsolete. The class also answers whether an API URL belongs to a configurable
 * product page and which ad unit ID a screen name maps to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.OnScreenAdvertising;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Configuration
{
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        private readonly IAppValueProvider _valueProvider;
        private string _currency;
        private string? _currencyCode;
        private string? customerServiceTel;
        private IList<string>? _availableCMSStorefronts;
        private string? brandsAZUrl;
        private string? syriLorEventID;

        public IList<AdScreenIdentifier> AdScreenIdentifiers { get; } = new List<AdScreenIdentifier>();

        public ApplicationConfiguration(IAppValueProvider appValueProvider) =>
            _valueProvider = appValueProvider;

        /// <summary>
        /// Resolves the value provider from the global service locator, so that locator must be
        /// configured before this constructor runs.
        /// </summary>
        [Obsolete]
        public ApplicationConfiguration() =>
            _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        [Obsolete("Use ContentConfig.Currency")]
        public string Currency
        {
            get
            {
                // Computed once from the LCID of the current thread's UI culture and then cached,
                // so later culture changes are not reflected.
                if (_currency == null)
                {
                    _currency = new RegionInfo(Thread.CurrentThread.CurrentUICulture.LCID).CurrencySymbol;
                }

                return _currency;
            }
        }

        [Obsolete("Use ContentConfig.Currency")]
        public string CurrencyCode
        {
            get
            {
                // Only a successfully derived code is cached; empty and fallback results are
                // recomputed on every read.
                if (_currencyCode != null)
                {
                    return _currencyCode;
                }

                // The client session is resolved from the service locator on each uncached read.
                var clientSessionProvider = Ioc.Default.GetRequiredService<IClientSession>();
                var language = clientSessionProvider.Country?.SelectedLanguage?.ISOLanguageCode;
                var country = clientSessionProvider.Country?.CountryCodeAlpha2;

                // Both language and country must be non-blank even though only the country builds
                // the region; if either is blank, the result is empty.
                if (string.IsNullOrWhiteSpace(language) || string.IsNullOrWhiteSpace(country))
                {
                    return string.Empty;
                }

                // RegionInfo takes the two-letter country code, so "GB" gives "GBP". If
                // construction throws, the content config's currency code is returned instead, or
                // empty if that is missing.
                try
                {
                    _currencyCode = new RegionInfo(country).ISOCurrencySymbol;
                }
                catch
                {
                    return clientSessionProvider.ContentConfig?.Currency?.Code ?? string.Empty;
                }

                return _currencyCode;
            }
        }

        public string CdnUrl { get; set; }

        public string HelpUrl { get; set; }

        public string BloomReachPixelTrackDomain { get; set; }

        public string WebRootUrl { get; set; }

        public string UIType { get; set; }

        public string Consumer { get; set; }

        public string DecisionEngineUrl { get; set; }

        public string IntelRecAccount { get; set; }

        public string IntelRecDomain { get; set; }

        public string IntelRecInstance { get; set; }

        public string StaticTranslationFileEndpoint { get; set; }

        public string BloomReachCachingCookieList { get; set; }

        public string BloomReachCachingCookieName { get; set; }

        public string BloomReachUidCookieName { get; set; }

        public string CmsEnvironmentBaseUrl { get; set; }

        public string CmsUrlRelativePath { get; set; }

        public string CmsHtmlUrlRelativePathSuffix { get; set; }

        public string CmsPageId { get; set; }

        public string CmsMasId { get; set; }

        public bool BloomReachTaxonomyEnabled { get; set; }

        public string CustomerServiceTel
        {
            get
            {
                // A null or empty value is replaced by a fixed default number, which is stored so
                // later reads return it directly.
                if (string.IsNullOrEmpty(customerServiceTel))
                {
                    customerServiceTel = "01632960000";
                }

                return customerServiceTel;
            }
            set => customerServiceTel = value;
        }

        public IList<string> AvailableCMSStorefronts
        {
            get => _availableCMSStorefronts;
            // Slashes are trimmed from both ends of each entry, so "/women/" becomes "women";
            // assigning null stores null.
            set => _availableCMSStorefronts = value?.Select(s => s.Trim('/')).ToList();
        }

        public List<string> ExcludedCollectionMenuItems { get; set; }

        public bool IsInternational { get; set; }

        public string BrandsAZUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(brandsAZUrl))
                {
                    return brandsAZUrl;
                }

                // Default path while no non-empty value is set; unlike CustomerServiceTel, this
                // default is not stored.
                return "content/brands/";
            }
            set => brandsAZUrl = value;
        }

        public string SyriLorEventID
        {
            // A null or empty value reads back as a fixed placeholder text.
            get => string.IsNullOrEmpty(syriLorEventID) ? "placeHolder" : syriLorEventID;
            set => syriLorEventID = value;
        }

        public string MainLogoTintColour { get; set; }

        /// <summary>
        /// True when the URL is non-empty and contains any configured fragment as a substring, so a
        /// fragment "shoes" matches a URL containing "/shoes/boots". A missing list gives false.
        /// </summary>
        public bool IsConfigurablePDP(string apiUrl) =>
            !string.IsNullOrEmpty(apiUrl) &&
                _valueProvider.ConfiguarablePdpDeptCat?.FirstOrDefault(apiUrl.Contains) != null;

        public string GetGoogleAdUnitID(string screenName)
        {
            if (!string.IsNullOrEmpty(screenName) && AdScreenIdentifiers != null && AdScreenIdentifiers.Count > 0)
            {
                // Spaces are removed before a case-insensitive match against ScreenName, so "Home
                // Page" matches an identifier named "HomePage". The first match's AdUnitID is
                // returned, and no match or a null ID gives empty.
                var adScreenName = screenName.Replace(" ", string.Empty);
                return AdScreenIdentifiers?.Where(ad => ad.ScreenName.Equals(adScreenName, StringComparison.OrdinalIgnoreCase))?.FirstOrDefault()?.AdUnitID
                             ?? string.Empty;
            }

            return string.Empty;
        }

        public int KeepMeInTheLoopDelay { get; set; }

        public IList<PremiumBrand> PremiumBrands { get; set; }

        public string SaleEventAdminServiceBaseUrl { get; set; }

        public string SaleEventSearchServiceBaseUrl { get; set; }

        public string SaleEventOrderServiceBaseUrl { get; set; }
    }
}
