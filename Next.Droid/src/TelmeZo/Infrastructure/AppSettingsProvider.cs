/*
 * Builds the app's settings from the Android default shared preferences, string-array resources
 * and a preferred country read from the keychain service, and exposes them as properties. The
 * constructor and Reset both run Setup, which recomputes each value set there in a fixed order:
 * country, base URL, preference overrides, endpoint URLs, consumer, and finally the environment
 * title. PrefCountry and PrefCountryResolved are static, so the keychain lookup runs once per
 * process unless PrefCountryResolved is set back to false. Setup also copies the country and
 * language codes into the static BaseService fields, so rebuilding settings changes them for all
 * services.
 */
using System;
using System.Linq;
using Akavache;
using Android.App;
using Android.Content;
using AndroidX.Preference;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo;
using TelmeZo.Infrastructure;
using TelmeZo.Services;
using Next.Droid;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace TelmeZo.Infrastructure
{
    public class AppSettingsProvider : IAppSettingsProvider
    {
        public string BaseApiUrl { get; private set; }
        /// <summary>
        /// Shared by every instance; it is written only by Setup, and only while
        /// PrefCountryResolved is false.
        /// </summary>
        public static Country PrefCountry { get; private set; }
        /// <summary>
        /// Setting this to false makes the next Setup or Reset fetch the country from the keychain
        /// again.
        /// </summary>
        public static bool PrefCountryResolved { get; set; }
        public string PreferedCountry => GetPreferredCountryCode();
        public string PreferedLanguage => GetPreferredLanguageCode();
        public string ShowDate { get; private set; }
        public string DebugAdUrl { get; private set; }
        public string DeviceAdId { get; private set; }
        public string EpmBaseApiUrl { get; private set; }
        public string SizingGuideBaseApiUrl { get; private set; }
        public string StockServiceBaseApiUrl { get; private set; }
        public string ZendeskBaseApiUrl { get; private set; }
        public string RealtimePersonalisationBaseApiUrl { get; private set; }
        public string RealtimeIngressBaseApiUrl { get; private set; }
        public string SyteApiBaseUrl { get; }
        public string SyteApiAccountId { get; }
        public string SyteApiKey { get; }
        public string SyteTrackingBaseUrl { get; }
        public string CMSContentUrl { get; private set; }
        public string CMSBaseResourceUrl { get; private set; }
        public string CMSHomepagePageId { get; private set; }
        public bool ShouldRestartOnChurn { get; } = true;
        public bool ClearCacheOnAppLaunch { get; private set; }
        public string AppModeOverride { get; private set; }
        public string Consumer { get; set; }
        public bool OnboardingShown { get; set; }
        public bool SimulateCellular { get; private set; }

        public bool ForceSecureApiCalls { get; private set; }

        public string LaunchDarklyEnvironmentKey { get; private set; }
        private const string ProductionEnvironmentKeyForLaunchDarkly = "YOUR_LAUNCHDARKLY_MOBILE_KEY";
        public string PdpPageId { get; private set; }

        //Albevio Section
        public string AlbevioInstanceId { get; private set; }

        private const string ProductionInstanceIdForAlbevio = "YOUR_ALBEVIO_INSTANCE_TOKEN";

        // Module-Ratio Section
        public string ColourModuleRatio { get; }
        public string MotifModuleRatio { get; }
        public string PatternModuleRatio { get; }

        public bool uitest_UseLocation { get; set; }
        public bool uitest_UseCamera { get; set; }

        /// <summary>
        /// Resolved from the container while the field initializer runs, before Setup; construction
        /// throws if no IKeychainService is registered.
        /// </summary>
        private readonly IKeychainService _keychainService =
        Ioc.Default.GetRequiredService<IKeychainService>();
        public string EnvironmentTitle { get; set; }
        /// <summary>
        /// Substring match, ignoring case and surrounding spaces: a title of "Live UK" gives true,
        /// and a null title gives false.
        /// </summary>
        public bool IsLiveEnvironment =>  EnvironmentTitle?.ToLower().Trim().Contains("live") ?? false;

        public string CmsHomepageVariantPageId
        {
            get
            {
                return "variant";
            }
        }

        public AppSettingsProvider()
        {
            Setup();
        }

        /// <summary>
        /// Takes the first language flagged IsSelected on PrefCountry and lowercases its code; with
        /// no country, no languages, none selected or a null code, the result is "en-gb".
        /// </summary>
        private static string GetPreferredLanguageCode()
        {
            return PrefCountry?.Languages?.FirstOrDefault(p => p.IsSelected.Equals(true))?.LanguageCode?.ToLower() ??
                   PrefCountry?.Languages?.FirstOrDefault(p => p.IsSelected.Equals(true))?.LanguageCode?.ToLower() ??
                   "en-gb";
        }

        /// <summary>
        /// Returns the country code as stored, without lowercasing, or "gb" when no country is
        /// resolved.
        /// </summary>
        private static string GetPreferredCountryCode()
        {
            return PrefCountry?.CountryCode ?? "gb";
        }

        /// <summary>
        /// Find the Environment Name for the Selected Environment
        /// </summary>
        private string FindEnvironmentName()
        {
            var temp = string.Empty;
            // The titles array and the URL array are paired by index, so both resources must list
            // their entries in the same order.
            var environmentArray = Application.Context.Resources.GetStringArray(Resource.Array.apiendpoint_titles).ToList();
            var names = Application.Context.Resources.GetStringArray(Resource.Array.apiendpoint_url).ToList();
            // Exact, case-sensitive match against the final BaseApiUrl; for example, a URL
            // matching index 2 of the URL array returns index 2 of the titles. No match, or a
            // titles array that is too short, returns an empty string.
            int selectedEndpoint = names.FindIndex(x => x == BaseApiUrl);
            if (selectedEndpoint != -1)
            {
                temp = environmentArray.ElementAtOrDefault(selectedEndpoint) ?? string.Empty;
            }
            return temp;
        }

        /// <summary>
        /// Commit writes synchronously, but ClearCacheOnAppLaunch keeps its old value until Setup
        /// runs again.
        /// </summary>
        public void ResetClearCacheOnAppLaunch()
        {
            var editor = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit();
            editor.PutBoolean("pref_clearcache", false);
            editor.Commit();
        }

        /// <summary>
        /// Re-reads every preference; the country is not fetched again unless PrefCountryResolved
        /// was cleared.
        /// </summary>
        public void Reset()
        {
            Setup();
        }

        private void Setup()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            if (!PrefCountryResolved)
            {
                // Result blocks the calling thread until the keychain task finishes. If it throws,
                // the flag below is not set, so the next Setup retries the lookup.
                PrefCountry = _keychainService.GetUserPreferredCountry().Result;
                PrefCountryResolved = true;
            }

            // Country URL first, then a built-in fallback; a preference override may still replace
            // it below.
            BaseApiUrl = PrefCountry?.BaseUrl ?? "https://api.shop.example/api";

            DebugAdUrl = prefs.GetString("pref_ad_url", null);
            DeviceAdId = prefs.GetString("pref_device_ad_id", string.Empty);
            // These codes come only from PrefCountry, not from any preference override.
            BaseService.CountryCode = GetPreferredCountryCode();
            BaseService.LanguageCode = GetPreferredLanguageCode();

            //Override the default EndPoint value with the selected user settings
            var prefBaseApiUrl = prefs.GetString("pref_baseapiurl", string.Empty);
            // An empty value or "N/A" in any case keeps the country URL.
            if (!string.IsNullOrEmpty(prefBaseApiUrl) &&
                !prefBaseApiUrl.Equals("N/A", StringComparison.OrdinalIgnoreCase))
            {
                BaseApiUrl = prefBaseApiUrl;
            }

            LaunchDarklyEnvironmentKey = ProductionEnvironmentKeyForLaunchDarkly;

            var prefLaunchDarklyEnvironment = prefs.GetString("pref_ldenvironment", string.Empty);
            // Same rule as the base URL: an empty value or "N/A" keeps the constant key.
            if (!string.IsNullOrEmpty(prefLaunchDarklyEnvironment) &&
                !prefLaunchDarklyEnvironment.Equals("N/A", StringComparison.OrdinalIgnoreCase))
            {
                LaunchDarklyEnvironmentKey = prefLaunchDarklyEnvironment;
            }
            
            ClearCacheOnAppLaunch = prefs.GetBoolean("pref_clearcache", false);
            ShowDate = prefs.GetString("pref_show_date", null);
            // Drives Consumer further down; only the exact, case-sensitive value "Tablet" selects
            // the tablet consumer.
            AppModeOverride = prefs.GetString("pref_appmodeoverride", "Default");
            SimulateCellular = prefs.GetBoolean("pref_simulatecellular", false);
            ForceSecureApiCalls = prefs.GetBoolean("pref_forcesecureapicalls", false);

            // The default is the first entry of the resource array and is used only when the key
            // is absent. A stored empty string leaves the property unchanged, which is null on the
            // first Setup. The five URL blocks below follow the same rule.
            var prefepmBaseApiUrl = prefs.GetString("pref_epmbaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.epm_endpoint_url).ToList().FirstOrDefault());
            if (!string.IsNullOrEmpty(prefepmBaseApiUrl))
            {
                EpmBaseApiUrl = prefepmBaseApiUrl;
            }

            var prefsizingApiUrl = prefs.GetString("pref_sizingguidebaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.sizingguide_endpoint_url).ToList().FirstOrDefault());
            if (!string.IsNullOrEmpty(prefsizingApiUrl))
            {
                SizingGuideBaseApiUrl = prefsizingApiUrl;
            }

            var stockserviceurl = prefs.GetString("pref_stockservicebaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.stockservice_endpoint_url).ToList().FirstOrDefault());
            if (!string.IsNullOrEmpty(stockserviceurl))
            {
                StockServiceBaseApiUrl = stockserviceurl;
            }

            var prefzendeskApiUrl = prefs.GetString("pref_zendeskbaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.zendesk_endpoint_url).ToList().FirstOrDefault());
            if (!string.IsNullOrEmpty(prefzendeskApiUrl))
            {
                ZendeskBaseApiUrl = prefzendeskApiUrl;
            }

            var prefRealtimePersonalisationBaseApiUrl = prefs.GetString("pref_realtimepersonalisationbaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.realtime_personalisation_url).ToList().FirstOrDefault());
            if (!string.IsNullOrEmpty(prefRealtimePersonalisationBaseApiUrl))
            {
                RealtimePersonalisationBaseApiUrl = prefRealtimePersonalisationBaseApiUrl;
            }

            var prefRealtimeIngressBaseApiUrl = prefs.GetString("pref_realtimeingressbaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.realtime_ingress_url).ToList().FirstOrDefault());
            if (!string.IsNullOrEmpty(prefRealtimeIngressBaseApiUrl))
            {
                RealtimeIngressBaseApiUrl = prefRealtimeIngressBaseApiUrl;
            }

            var prefcmsApiUrl = prefs.GetString("pref_cmsbaseapiurl", Application.Context.Resources.GetStringArray(Resource.Array.cms_endpoint_url).ToList().FirstOrDefault());
            // The value holds two URLs joined by '|': the content URL and then the resource base
            // URL. For example, "a|b" gives "a" and "b", any text after a second '|' is dropped,
            // and a value without '|' leaves both properties unchanged.
            if (!string.IsNullOrEmpty(prefcmsApiUrl) && prefcmsApiUrl.Contains('|'))
            {
                string[] cmsUrls = prefcmsApiUrl.Split("|");
                CMSContentUrl = cmsUrls[0];
                CMSBaseResourceUrl = cmsUrls[1];
            }

            // Save Screen preference pageid if present.
            CMSHomepagePageId = prefs.GetString("cmsHomepagePageId", null);
            PdpPageId = prefs.GetString("pdpPageId", string.Empty);

            if (AppModeOverride == "Tablet")
            {
                // Consumer has a public setter, but each Setup overwrites it from AppModeOverride.
                Consumer = "AndroidTablet";
            }
            else
            {
                Consumer = "AndroidPhone";
            }

            //Add Albevio Instance Id to the Provider
            AlbevioInstanceId = ProductionInstanceIdForAlbevio;

            var prefAlbevioInstanceId = prefs.GetString("pref_albevio_instanceid", string.Empty);
            // Here only an empty or missing value keeps the constant; "N/A" is not treated
            // specially.
            if (!string.IsNullOrEmpty(prefAlbevioInstanceId))
            {
                AlbevioInstanceId = prefAlbevioInstanceId;
            }

            // Must run last among the URL steps, because it matches against the final BaseApiUrl
            // after the preference override.
            this.EnvironmentTitle = FindEnvironmentName();
            this.uitest_UseLocation = prefs.GetBoolean("pref_use_location", false);
            this.uitest_UseCamera = prefs.GetBoolean("pref_use_camera", false);
        }
    }
}
