/*
 * Startup work for the splash screen, run on a background thread: the application and content
 * configurations are fetched at the same time and each failure is recorded. Feature flags are then
 * set up if needed, and a contingency state is chosen. On the normal path, local caches are
 * checked against the last stored content config and cleared if needed, and the client session is
 * initialized. AppInitComplete is set true last, so observers can wait for it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeZo.Enumerations;
using TelmeZo.Services.Interfaces;
using TelmeZo.Configuration;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Enumerations;
using TelmeZo.Infrastructure;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers.SupportProviders;
using ColumnLayout = TelmeZo.Enumerations.SearchResultsColumnLayout;
using AlmeTix.Shared.Infrastructure.LaunchDarkly;
using System.Reactive.Linq;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services;
using Akavache;
using Microsoft.Extensions.DependencyInjection;

namespace TelmeZo.ViewModels
{
    public class SplashViewModel : BaseViewModel
    {
        public double ScreenSizeInInches { get; set; }

        /// <summary>
        /// Optional callback run just before the session's caches are cleared; if it is null it is
        /// skipped.
        /// </summary>
        public Action ClearCache;

        /// <summary>
        /// Forces a cache clear on the next normal-path run of InitAsync and is reset to false as
        /// soon as that clear starts.
        /// </summary>
        public bool ClearCacheRequired = false;

        /// <summary>
        /// Failure flags written once per run and read only by the contingency decision in
        /// InitAsync.
        /// </summary>
        bool _hasApplicationConfigRequestFailed;
        bool _hasContentConfigRequestFailed;

        bool _appInitComplete;
        public bool AppInitComplete
        {
            get
            {
                return _appInitComplete;
            }
            set
            {
                RaiseAndUpdate(ref _appInitComplete, value);
            }
        }

        /// <summary>
        /// Set on every branch of the final contingency decision, so its last value reflects that
        /// decision.
        /// </summary>
        public bool ShowContingency { get; private set; }

        /// <summary>
        /// Services are resolved when the object is built; GetRequiredService throws if any is not
        /// registered.
        /// </summary>
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IContingencyModeProvider _contingencyModeProvider = Ioc.Default.GetRequiredService<IContingencyModeProvider>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly ICatalogueService _catService = Ioc.Default.GetRequiredService<ICatalogueService>();
        private readonly Infrastructure.IDeviceDetail _deviceDetail = Ioc.Default.GetRequiredService<Infrastructure.IDeviceDetail>();
        private readonly IKeychainService _keychainService = Ioc.Default.GetRequiredService<IKeychainService>();
        private readonly ICountryProvider _countryProvider = Ioc.Default.GetRequiredService<ICountryProvider>();

        private readonly ILaunchDarklyService _launchDarklyService = Ioc.Default.GetRequiredService<ILaunchDarklyService>();

        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        public SplashViewModel()
        {

        }
        
        public override async Task InitAsync()
        {
            await Task.Run(async () =>
               {
                   var pinEnabled = _keychainService.PinEnabled;
                   _clientSession.IsPinEnabled = pinEnabled;
                   Infrastructure.DeviceDetail.Current.Client.AppMode = AppMode.Phone;
                   DeviceInformation deviceInformation = DeviceInformation.Create();
                   _deviceDetail.Device.IsTabletDevice = deviceInformation.IsTabletDevice;
                   // Any OS name other than "Android" is treated as iPhone; the value is sent with
                   // the content request and stored on AppConfig.
                   var consumer = deviceInformation.DeviceOSName == "Android" ? "AndroidPhone" : "iPhone";
                   List<string> args = new List<string>();

                   // Both requests start before any await, so they run at the same time.
                   Task<AlmeTix.Shared.Configuration.ApplicationConfiguration> applicationConfigTask = _catService.GetApplicationConfigurationAsync();
                   Task<TelmeZo.Configuration.ContentConfiguration> contentConfigTask = _catService.GetContentConfigurationAsync(consumer, args);

                   try
                   {
                       // WhenAll rethrows a fault from either task; swallowing it lets each task's
                       // own state be checked below.
                       await Task.WhenAll(applicationConfigTask, contentConfigTask);
                   }
                   catch (Exception)
                   {
                       // A fault in either request is read from each task below.
                   }

                   // Result is read only after success is confirmed, because reading it on a
                   // faulted task would throw; a null result counts as a failure.
                   if (applicationConfigTask.IsCompleted && !applicationConfigTask.IsFaulted && !applicationConfigTask.IsCanceled && applicationConfigTask.Result != null)
                   {
                       _clientSession.AppConfig = applicationConfigTask.Result;
                       _clientSession.AppConfig.UIType = "Phone";
                       _clientSession.AppConfig.Consumer = consumer;
                       ShowContingency = false;
                       _hasApplicationConfigRequestFailed = false;
                   }
                   else
                   {
                       // This true value can still be replaced by the final decision below.
                       _hasApplicationConfigRequestFailed = true;
                       ShowContingency = true;
                   }
                   if (contentConfigTask.IsCompleted && !contentConfigTask.IsFaulted && !contentConfigTask.IsCanceled && contentConfigTask.Result != null)
                   {
                       _clientSession.ContentConfig = contentConfigTask.Result;
                       _hasContentConfigRequestFailed = false;
                   }
                   else
                   {
                       _hasContentConfigRequestFailed = true;
                   }

                   if (!_launchDarklyService.IsInitialized)
                   {
                       // The country is kept if already set; otherwise the preferred country is
                       // used after FixCountry, and if that gives null, the "gb"/"en" default is
                       // used.
                       _clientSession.Country ??= _countryProvider.FixCountry(await _keychainService.GetUserPreferredCountry()) ?? _countryProvider.GetDefaultCountry("gb", "en");
                       await _clientSession.InitLaunchDarklyAsync();
                   }

                   // Only a true result turns the override on; every other result gives "false".
                   string overrideContingencyDataFlag = _featureService.IsFeatureActive("OverrideForcedContingency") == true ? "true" : "false";
                   AlmeTix.Shared.Models.ContingencyConfig contingencyConfig = _valueProvider.ContingencyConfig;

                   // Branch order sets priority. For example, if both requests failed and
                   // ContingencyType is non-empty with the override off, the state is
                   // ForcedContingency, not FullOutage.
                   if (overrideContingencyDataFlag == "false" && contingencyConfig != null && !string.IsNullOrEmpty(contingencyConfig.ContingencyType))
                   {
                       _contingencyModeProvider.ForceState(ContingencyState.ForcedContingency);
                       ShowContingency = true;
                   }
                   else if (_hasApplicationConfigRequestFailed || _hasContentConfigRequestFailed)
                   {
                       _contingencyModeProvider.ForceState(ContingencyState.FullOutage);
                       ShowContingency = true;
                   }
                   else if (_clientSession.ContentConfig.ContingencyMode)
                   {
                       _contingencyModeProvider.ForceState(ContingencyState.ForcedContingency);
                       ShowContingency = true;
                   }
                   else
                   {
                       // Catch turns a missing key or a failed read into null, and null forces the
                       // cache clear below.
                       var cachedContentConfig = await BlobCache.LocalMachine.GetObject<ContentConfiguration>("CatalogueConfig/ContentConfig").Catch(Observable.Return<ContentConfiguration>(null));
                       if (ClearCacheRequired || _clientSession.ApplicationSettingsProvider.ClearCacheOnAppLaunch || cachedContentConfig == null ||
                           _clientSession.IsContentConfigDifferent(cachedContentConfig) != AlmeTix.Shared.Enumerations.ContentConfigUpdateType.None)
                       {
                           // The flag is reset first, so a clear requested once is not repeated on
                           // the next run.
                           ClearCacheRequired = false;
                           ClearCache?.Invoke();
                           await _clientSession.ClearAllCaches();
                           _clientSession.ApplicationSettingsProvider.ResetClearCacheOnAppLaunch();
                       }

                       // The current content config is stored for the next launch to compare
                       // against; Flush writes it out before the run goes on.
                       await BlobCache.LocalMachine.InsertObject("CatalogueConfig/ContentConfig", _clientSession.ContentConfig);
                       await BlobCache.LocalMachine.Flush();

                       _contingencyModeProvider.RemoveForcedState();
                       ShowContingency = false;

                       // Repeated here because the flag-init branch above may have been skipped,
                       // which would leave Country unset.
                       _clientSession.Country ??= _countryProvider.FixCountry(await _keychainService.GetUserPreferredCountry()) ?? _countryProvider.GetDefaultCountry("gb", "en");

                       // The session is initialized only if no current session exists.
                       if (_clientSession.CurrentSession == null)
                           await _clientSession.InitAsync();
                   }

                   // This is reached only if nothing above threw.
                   AppInitComplete = true;
               });
        }   
    }
}
