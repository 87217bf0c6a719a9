/*
 * Shows the app's preference screen and applies changes when the user taps Done. OnCreate loads
 * the debug or release preference XML depending on _buildIsTestOrDebug. In the debug/test branch
 * it wires the API route, environment and instance id entries. In the release branch it removes
 * the test, ad and app-mode entries. Change handlers copy each new value into the preference
 * summary and record whether an API route changed. Done saves a "settings set" flag. It clears the
 * local cache only after a route change, resets every injected service and opens a new order
 * session when needed. It then re-initialises LaunchDarkly and finishes the activity with
 * Result.Ok.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Navigation.Fragment;
using AndroidX.Preference;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm;
using AlmeTix.Shared.Epm.SizingGuide;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.DebuggingTools;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.Epm.StockService;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService;
using AlmeTix.Shared.CmsControl;
using Akavache;
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace Next.Droid
{
    public class SettingsFragment : PreferenceFragmentCompat
    {
        /// <summary>
        /// Set by any API route change and read twice in Done: first to clear the cache, then to
        /// open a new session. It is cleared only after that session call returns.
        /// </summary>
        private bool _hasApiRouteChanged;
        /// <summary>
        /// Chooses between the debug and release preference XML and decides whether the test-only
        /// preferences are wired or removed.
        /// </summary>
        private bool _buildIsTestOrDebug;

        /// <summary>
        /// Every service is resolved from Ioc.Default when the fragment is constructed;
        /// GetRequiredService throws if a registration is missing, so construction fails rather
        /// than leaving a null field.
        /// </summary>
        private readonly IKeychainService _keychainService = Ioc.Default.GetRequiredService<IKeychainService>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IAppSettingsProvider _appSettingsProvider = Ioc.Default.GetRequiredService<IAppSettingsProvider>();

        /// <summary>
        /// Services reset together in Done_PreferenceClick, so they pick up changed settings.
        /// </summary>
        private readonly ICatalogueService _catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();
        private readonly IOrderService _orderService = Ioc.Default.GetRequiredService<IOrderService>();
        private readonly ITrackingService _trackingService = Ioc.Default.GetRequiredService<ITrackingService>();
        private readonly IHelpService _helpService = Ioc.Default.GetRequiredService<IHelpService>();
        private readonly IStoreService _storeService = Ioc.Default.GetRequiredService<IStoreService>();
        private readonly ISearchSuggestionService _searchService = Ioc.Default.GetRequiredService<ISearchSuggestionService>();
        private readonly IEpmProductService _epmCatalogueService = Ioc.Default.GetRequiredService<IEpmProductService>();
        private readonly IStockService _stockService = Ioc.Default.GetRequiredService<IStockService>();
        private readonly ISizingGuideService _sizingGuideService = Ioc.Default.GetRequiredService<ISizingGuideService>();
        private readonly IUspBannerService _uspBannerService = Ioc.Default.GetRequiredService<IUspBannerService>();
        private readonly IRealtimePersonalisationService _realtimePersonalisationService = Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();
        private readonly IRealtimeIngressService _realtimeIngressService = Ioc.Default.GetRequiredService<IRealtimeIngressService>();
        private readonly ICmsContentService _cmsService = Ioc.Default.GetRequiredService<ICmsContentService>();
        private readonly IEpmNavigationService _epmNavigationService = Ioc.Default.GetRequiredService<IEpmNavigationService>();
        private readonly IEpmSearchService _epmSearchService = Ioc.Default.GetRequiredService<IEpmSearchService>();
        private readonly IEpmProductSummaryService _epmProductSummaryService = Ioc.Default.GetRequiredService<IEpmProductSummaryService>();

        /// <summary>
        /// Left empty because the preference XML is added in OnCreate instead.
        /// </summary>
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Started before base.OnCreate so the timing covers inflating the preferences;
            // OnResume stops it.
            _loggingProvider.StartTimerAction("Timer.Settings.AppSettingsLoad.FullyLoaded");
            base.OnCreate(savedInstanceState);

            // The debug XML must hold the test-only keys looked up below, because FindPreference
            // results are used there without null checks.
            if (this._buildIsTestOrDebug)
            {
                AddPreferencesFromResource(Resource.Xml.debug_preferences);
            }
            else
            {
                AddPreferencesFromResource(Resource.Xml.release_preferences);
            }

            var prefAppModeOverride = FindPreference("pref_appmodeoverride");
            // The summary shows the stored value, or "Default" when nothing has been saved, until
            // a change handler replaces it.
            prefAppModeOverride.Summary = prefAppModeOverride.SharedPreferences.GetString("pref_appmodeoverride", "Default");
            prefAppModeOverride.PreferenceChange += AppModeOverride_PreferenceChange;

            FindPreference("pref_keep_me_logged_in").PreferenceChange += KeepMeLoggedIn_PreferenceChange;

            FindPreference("pref_done").PreferenceClick += Done_PreferenceClick;

            // In this branch the three API URL preferences share one handler, so changing any of
            // them marks the route as changed.
            if (this._buildIsTestOrDebug)
            {
                var prefCmsApi = FindPreference("pref_cmsbaseapiurl");
                prefCmsApi.Summary = prefCmsApi.SharedPreferences.GetString("pref_cmsbaseapiurl", "Not Set");
                prefCmsApi.PreferenceChange += ApiRoute_PreferenceChange;

                var prefEpmApi = FindPreference("pref_epmbaseapiurl");
                prefEpmApi.Summary = prefEpmApi.SharedPreferences.GetString("pref_epmbaseapiurl", "Not Set");
                prefEpmApi.PreferenceChange += ApiRoute_PreferenceChange;

                var prefBackofficeApi = FindPreference("pref_baseapiurl");
                prefBackofficeApi.Summary = prefBackofficeApi.SharedPreferences.GetString("pref_baseapiurl", "NULL");
                prefBackofficeApi.PreferenceChange += ApiRoute_PreferenceChange;

                var prefLdEnv = FindPreference("pref_ldenvironment");
                prefLdEnv.Summary = prefLdEnv.SharedPreferences.GetString("pref_ldenvironment", "NULL");
                prefLdEnv.PreferenceChange += LaunchDarklyEnvironment_PreferenceChange;

                var prefAlbevioEnv = FindPreference("pref_albevio_instanceid");
                prefAlbevioEnv.Summary = prefAlbevioEnv.SharedPreferences.GetString("pref_albevio_instanceid", "NULL");
                prefAlbevioEnv.PreferenceChange += AlbevioInstanceId_PreferenceChange;
            }
            else
            {
                // Release builds drop the test and ad categories if the XML has them, and also
                // remove the app-mode entry from its category after its handler was already
                // attached.
                var screen = this.PreferenceScreen;
                var removeCategory = (PreferenceCategory)FindPreference("pref_testsettings_cat");
                if (removeCategory != null)
                {
                    screen.RemovePreference(removeCategory);
                }

                var removeAdSettings = (PreferenceCategory)FindPreference("pref_adsettings_cat");
                if (removeAdSettings != null)
                {
                    screen.RemovePreference(removeAdSettings);
                }

                ((PreferenceCategory)FindPreference("pref_appsettings_cat"))?.RemovePreference(prefAppModeOverride);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Stops a timer this class does not start, along with the load timer begun in
            // OnCreate; stopping on resume means the timing ends once the screen is visible.
            _loggingProvider.StopTimerAction("Timer.Settings.HomepageToAppSettings.FullyLoaded");
            _loggingProvider.StopTimerAction("Timer.Settings.AppSettingsLoad.FullyLoaded");
        }
        private async void Done_PreferenceClick(object sender, Preference.PreferenceClickEventArgs e)
        {
            // Unsubscribing first stops a second tap from running this sequence again while the
            // awaits below are pending.
            e.Preference.PreferenceClick -= Done_PreferenceClick;

            // GetDefaultSharedPreferences is the same store the preference screen writes to, so
            // "pref_set" sits beside the user's choices; Apply writes to disk in the background.
            var editor = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(Context).Edit();
            editor.PutBoolean("pref_set", true);
            editor.Apply();

            // The whole local cache is dropped only after a route change, so entries fetched from
            // the previous endpoints are not reused.
            if (this._hasApiRouteChanged)
            {
                await BlobCache.LocalMachine.InvalidateAll();
                await BlobCache.LocalMachine.Flush();
            }

            // Settings are reset before the services, and all services are reset before any new
            // session call, so the calls below use the current preferences.
            this._appSettingsProvider.Reset();
            this._catalogueService.ResetService();
            this._orderService.ResetService();
            this._trackingService.ResetService();
            this._helpService.ResetService();
            this._storeService.ResetService();
            this._searchService.ResetService();
            this._epmCatalogueService.ResetService();
            this._stockService.ResetService();
            this._sizingGuideService.ResetService();
            this._uspBannerService.ResetService();
            this._realtimePersonalisationService.ResetService();
            this._realtimeIngressService.ResetService();
            this._cmsService.ResetService();
            this._epmNavigationService.ResetService();
            this._epmSearchService.ResetService();
            this._epmProductSummaryService.ResetService();

            if (this._hasApiRouteChanged)
            {
                // A route change needs a new session from the newly chosen backend; this must come
                // after the order service reset above.
                await this._orderService.GetSessionAsync();
                this._hasApiRouteChanged = false;
            }

            // A divider entry in the request log separates requests made before and after these
            // settings were applied.
            this._clientSession.ApiRequestsLog.RecentRequests.Add(new RecentRequestRecord()
            {
                IsDivider = true
            });

            await this._clientSession.InitLaunchDarklyAsync();

            // The result reaches whichever screen started SettingsActivity with its RequestCode.
            Activity.SetResult(Result.Ok);
            Activity.Finish();
        }

        private void ApiRoute_PreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            // The new value has not been saved yet when this event fires, so the summary is set
            // from NewValue rather than read back from storage.
            e.Preference.Summary = (string)e.NewValue;
            this._hasApiRouteChanged = true;
        }

        private void AppModeOverride_PreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            e.Preference.Summary = (string)e.NewValue;
        }

        private void KeepMeLoggedIn_PreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            // This key holds a boolean (a switch-type entry), so NewValue is cast to bool; the
            // keychain flag and the analytics event get the same value.
            this._keychainService.KeepMeLoggedInEnabled = (bool)e.NewValue;
            this._analyticsService.TrackAutoLoginStatus((bool)e.NewValue);
        }

        private void LaunchDarklyEnvironment_PreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            e.Preference.Summary = (string)e.NewValue;
        }

        private void AlbevioInstanceId_PreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            e.Preference.Summary = (string)e.NewValue;
        }
    }
}
