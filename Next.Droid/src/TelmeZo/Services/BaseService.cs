/*
 * Provides the base for API services: static country and language codes, lazily cached base and
 * https URLs from the app settings provider, and an API request handler. The handler comes from
 * the constructor, or from the shared service locator when the obsolete parameterless constructor
 * is used. InitBaseApiUrl refreshes both URL caches together, and InitializeApiRequestHandler
 * gives the handler an extra URL with the language code swapped for en-gb.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    public abstract class BaseService
    {
        /// <summary>
        /// These are static, so one change applies to every service, and LanguageCode also drives
        /// the URL rewrite in InitializeApiRequestHandler.
        /// </summary>
        public static string CountryCode { get; set; } = "gb";
        public static string LanguageCode { get; set; } = "en-gb";

        protected string baseApiUrl = null;
        public string BaseApiUrl
        {
            get => baseApiUrl ??= appSettingsProvider.BaseApiUrl;
        }

        protected string secureBaseApiUrl = null;
        public string SecureBaseApiUrl
        {
            get
            {
                // A null setting leaves the cache null, so the setting is read again on the next
                // access.
                if (secureBaseApiUrl == null)
                {
                    secureBaseApiUrl = appSettingsProvider.BaseApiUrl;
                    if(BaseApiUrl.Contains("api.retailer.example"))
                    {
                        secureBaseApiUrl = appSettingsProvider.BaseApiUrl.Replace("http:", "https:");
                    }
                }
                return secureBaseApiUrl;
            }
        }

        protected readonly IApiRequestHandler apiRequestHandler;

        /// <summary>
        /// This is looked up in the shared container on every access and is never cached.
        /// </summary>
        protected IAppSettingsProvider appSettingsProvider =>
            AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppSettingsProvider>();

        [Obsolete("Use BaseService(IApiRequestHandler apiRequestHandler")]
        protected BaseService()
        {
            apiRequestHandler = AlmeTix.Shared.Ioc.Default.GetRequiredService<IApiRequestHandler>();
        }

        protected BaseService(IApiRequestHandler apiRequestHandler)
        {
            this.apiRequestHandler = apiRequestHandler;
        }

        protected virtual void InitBaseApiUrl()
        {
            baseApiUrl = appSettingsProvider.BaseApiUrl;
            secureBaseApiUrl = appSettingsProvider.BaseApiUrl;

            if (BaseApiUrl.Contains("api.retailer.example"))
            {
                secureBaseApiUrl = appSettingsProvider.BaseApiUrl.Replace("http:", "https:");
            }
        }

        protected void InitializeApiRequestHandler(string serviceBaseUrl = null, string apiKey = null)
        {
            string serviceBaseSEOUrl = string.Empty;
            // For en-gb the handler gets an empty SEO URL. Otherwise each occurrence of the code
            // is replaced; for example, with fr-fr, /fr-fr/ becomes /en-gb/.
            if (LanguageCode != "en-gb")
            {
                serviceBaseSEOUrl = serviceBaseUrl?.Replace(LanguageCode, "en-gb");
            }
            apiRequestHandler.Initialize(serviceBaseUrl, apiKey, serviceBaseSEOUrl);
        }
    }
}
