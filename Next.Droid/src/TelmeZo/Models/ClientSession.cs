using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using Xamarin.Essentials;
using AlmeTix.Shared;
using AlmeTix.Shared.Configuration;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Infrastructure.LaunchDarkly;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Models.DebuggingTools;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace TelmeZo.Models
{
    /// <summary>
    /// The shopper's session: the chosen country and language, the order API session with its
    /// visitor and session ids, the tracking cookies, the loaded configurations and the sign-in
    /// state. One instance serves the app (Current); every property raises PropertyChanged when
    /// set, and changes inside CurrentSession are passed on through CurrentSessionPropertyChanged.
    /// The services it calls are resolved on first use, since they take the session themselves.
    /// </summary>
    public class ClientSession : IClientSession, IManualAudienceSegmentSource
    {
        public static ClientSession Current { get; private set; }

        /// <summary>
        /// Branch's logged-in state: set when a web page signs the customer in.
        /// </summary>
        public static bool BranchLoggedInState { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangedEventHandler CurrentSessionPropertyChanged;

        private readonly Lazy<ICatalogueService> _catalogueService = new Lazy<ICatalogueService>(() => Ioc.Default.GetRequiredService<ICatalogueService>());
        private readonly Lazy<IOrderService> _orderService = new Lazy<IOrderService>(() => Ioc.Default.GetRequiredService<IOrderService>());
        private readonly Lazy<IKeychainService> _keychainService = new Lazy<IKeychainService>(() => Ioc.Default.GetRequiredService<IKeychainService>());
        private readonly Lazy<ITrackingService> _trackingService = new Lazy<ITrackingService>(() => Ioc.Default.GetRequiredService<ITrackingService>());
        private readonly Lazy<IMonetateService> _monetateService = new Lazy<IMonetateService>(() => Ioc.Default.GetRequiredService<IMonetateService>());
        private readonly Lazy<IFeatureSetupService> _featureService = new Lazy<IFeatureSetupService>(() => Ioc.Default.GetRequiredService<IFeatureSetupService>());
        private readonly Lazy<ILaunchDarklyService> _launchDarklyService = new Lazy<ILaunchDarklyService>(() => Ioc.Default.GetRequiredService<ILaunchDarklyService>());
        private readonly Lazy<IAppValueProvider> _valueProvider = new Lazy<IAppValueProvider>(() => Ioc.Default.GetRequiredService<IAppValueProvider>());
        private readonly Lazy<IAsyncDepartmentDataProvider> _departmentDataProvider = new Lazy<IAsyncDepartmentDataProvider>(() => Ioc.Default.GetRequiredService<IAsyncDepartmentDataProvider>());
        private readonly Lazy<IAppSettingsProvider> _appSettingsProvider = new Lazy<IAppSettingsProvider>(() => Ioc.Default.GetRequiredService<IAppSettingsProvider>());

        public ICatalogueService catalogueService => _catalogueService.Value;
        public IOrderService orderService => _orderService.Value;
        public IKeychainService keychainService => _keychainService.Value;

        public ClientSession()
        {
            Current = this;
        }

        #region Configuration

        private IContentConfiguration _contentConfig;
        /// <summary>
        /// Setting the content configuration hands its feature lists to the feature service.
        /// </summary>
        public IContentConfiguration ContentConfig
        {
            get => _contentConfig;
            set
            {
                _contentConfig = value;
                if (value != null)
                {
                    _featureService.Value.UpdateFromConfig(value.FeatureInclusions, value.FeatureExclusions);
                }
                OnPropertyChanged();
            }
        }

        private IApplicationConfiguration _appConfig;
        public IApplicationConfiguration AppConfig
        {
            get => _appConfig;
            set => SetProperty(ref _appConfig, value);
        }

        public IAppSettingsProvider ApplicationSettingsProvider => _appSettingsProvider.Value;

        public string CMSWebViewBaseResourceURL => ApplicationSettingsProvider.CMSBaseResourceUrl;

        public string CMSWebViewContentURL => string.IsNullOrEmpty(ApplicationSettingsProvider.CMSContentUrl)
            ? AppConfig?.CmsEnvironmentBaseUrl
            : ApplicationSettingsProvider.CMSContentUrl;

        private string _cmsEndpoint;
        public string CmsEndpoint
        {
            get => _cmsEndpoint;
            set => SetProperty(ref _cmsEndpoint, value);
        }

        private string _cookieUrl;
        public string CookieUrl
        {
            get => _cookieUrl;
            set => SetProperty(ref _cookieUrl, value);
        }

        /// <summary>
        /// Fetches the content configuration again, keeps it when it differs from the one held,
        /// and passes Monetate's features for it to the feature service.
        /// </summary>
        public async Task UpdateContentConfig(string rpid, bool requestMonetateFeatures = false)
        {
            var consumer = AppConfig?.Consumer ?? ApplicationSettingsProvider.Consumer;
            var contentConfig = await catalogueService.GetContentConfigurationAsync(consumer, Array.Empty<string>());
            if (contentConfig != null && IsContentConfigDifferent(contentConfig) != ContentConfigUpdateType.None)
            {
                ContentConfig = contentConfig;
            }

            if (ContentConfig != null)
            {
                var features = await _monetateService.Value.GetEnabledFeaturesAsync(ContentConfig, new Dictionary<string, string>(), requestMonetateFeatures, rpid ?? string.Empty);
                _featureService.Value.UpdateFromMonetate(features);
            }
        }

        /// <summary>
        /// Names the first of site map name, site map id, batch id and content version that
        /// differs, or None when all four match.
        /// </summary>
        public ContentConfigUpdateType IsContentConfigDifferent(IContentConfiguration newContentConfig)
        {
            var current = ContentConfig;
            if (current == null || newContentConfig == null)
            {
                return current == newContentConfig ? ContentConfigUpdateType.None : ContentConfigUpdateType.ContentVersion;
            }

            if (current.SiteMapName != newContentConfig.SiteMapName) return ContentConfigUpdateType.SiteMapName;
            if (current.SiteMapID != newContentConfig.SiteMapID) return ContentConfigUpdateType.SiteMapId;
            if (current.BatchID != newContentConfig.BatchID) return ContentConfigUpdateType.BatchId;
            if (current.ContentVersion != newContentConfig.ContentVersion) return ContentConfigUpdateType.ContentVersion;
            return ContentConfigUpdateType.None;
        }

        public bool CollectionExcluded(string departmentName) =>
            AppConfig?.ExcludedCollectionMenuItems?.Any(x => string.Equals(x, departmentName, StringComparison.OrdinalIgnoreCase)) == true;

        [Obsolete("Use IFeatureService.IsFeatureActive")]
        public bool FeatureIncluded(string featureKey) => _featureService.Value.IsFeatureActive(featureKey);

        [Obsolete("Use IFeatureService.IsFeatureActive")]
        public bool FeatureEnabled(string featureKey) => _featureService.Value.IsFeatureActive(featureKey);

        public bool IsCheckoutEnabled => _featureService.Value.IsFeatureActive("CheckOut");

        /// <summary>
        /// Starts LaunchDarkly for the session's country and language, then hands its feature
        /// lists to the feature service.
        /// </summary>
        public async Task InitLaunchDarklyAsync()
        {
            var launchDarkly = _launchDarklyService.Value;
            await launchDarkly.InitAsync(
                ApplicationSettingsProvider.LaunchDarklyEnvironmentKey,
                _valueProvider.Value.RealmName,
                Country?.CountryCode ?? GeneralConstants.DefaultCountryCode,
                SelectedLanguageCode,
                AppInfo.VersionString,
                DeviceInfo.Platform.ToString(),
                DeviceInfo.Idiom.ToString(),
                DeviceInfo.VersionString,
                Array.Empty<string>(),
                ApplicationSettingsProvider.EnvironmentTitle);

            var (enabledFeatures, disabledFeatures) = launchDarkly.GetLaunchDarklyFeatures();
            _featureService.Value.UpdateFromLaunchDarkly(enabledFeatures, disabledFeatures);
        }

        #endregion

        #region Country and language

        private Country _country;
        public Country Country
        {
            get => _country;
            set => SetProperty(ref _country, value);
        }

        public string SelectedLanguageCode => Country?.SelectedLanguage?.LanguageCode ?? BaseService.LanguageCode;

        /// <summary>
        /// The language code with its region in capitals, e.g. "en-gb" gives "en-GB".
        /// </summary>
        public string FormattedLanguageCode
        {
            get
            {
                var parts = (SelectedLanguageCode ?? GeneralConstants.DefaultLanguageCode).Split('-');
                return parts.Length > 1 ? $"{parts[0].ToLowerInvariant()}-{parts[1].ToUpperInvariant()}" : parts[0].ToLowerInvariant();
            }
        }

        public string OrderTrackingTargetUrl() =>
            string.Equals(Country?.CountryCode, GeneralConstants.DefaultCountryCode, StringComparison.OrdinalIgnoreCase)
                ? GeneralConstants.UKOrderTrackingUrlRelativePath
                : GeneralConstants.IntOrderTrackingUrlRelativePath;

        #endregion

        #region Session and cookies

        private ISession _currentSession;
        public ISession CurrentSession
        {
            get => _currentSession;
            set
            {
                if (_currentSession != null)
                {
                    _currentSession.PropertyChanged -= OnCurrentSessionPropertyChanged;
                }
                _currentSession = value;
                if (_currentSession != null)
                {
                    _currentSession.PropertyChanged += OnCurrentSessionPropertyChanged;
                }
                OnPropertyChanged();
            }
        }

        private void OnCurrentSessionPropertyChanged(object sender, PropertyChangedEventArgs e) =>
            CurrentSessionPropertyChanged?.Invoke(sender, e);

        /// <summary>
        /// Opens the order API session (the order service resumes the cached visitor and session
        /// ids, or gets new ones) and then reads the session's tracking cookies.
        /// </summary>
        public async Task InitAsync()
        {
            if (CurrentSession == null)
            {
                await orderService.GetSessionAsync();
            }

            if (CurrentSession != null)
            {
                await UpdateApplicationCookies();
            }
        }

        /// <summary>
        /// Asks the order API again for the session, keeping the cached visitor and session ids
        /// where it still accepts them.
        /// </summary>
        public Task RefreshSessionAndVisitorIDsAsync() => orderService.GetSessionAsync();

        private IApplicationCookies _appCookies;
        public IApplicationCookies AppCookies
        {
            get => _appCookies;
            set => SetProperty(ref _appCookies, value);
        }

        public DateTime? LastTimeApplicationCookiesUpdated { get; set; }
        public DateTime? LastTimeMergeBagHappened { get; set; }

        /// <summary>
        /// Null when there is no session yet or the tracking API fails.
        /// </summary>
        public async Task<ApplicationCookies> GetApplicationsCookiesFromTrackingService()
        {
            if (CurrentSession == null)
            {
                return null;
            }

            var cookiesTask = _trackingService.Value.GetApplicationsCookies();
            await cookiesTask.RunSafe();
            return cookiesTask.IsCompleted && !cookiesTask.IsFaulted && !cookiesTask.IsCanceled ? cookiesTask.Result : null;
        }

        /// <summary>
        /// Reads the session's tracking cookies and keeps them; AppCookies is raised when they
        /// change, or always when overrideRebuildShoppingBag asks for the bag to be rebuilt. A
        /// recognised customer's notification email is read with them.
        /// </summary>
        public async Task UpdateApplicationCookies(bool overrideRebuildShoppingBag = false)
        {
            var cookies = await GetApplicationsCookiesFromTrackingService();
            if (cookies == null)
            {
                return;
            }

            if (overrideRebuildShoppingBag)
            {
                cookies.RebuildShoppingBag = true;
            }

            LastTimeApplicationCookiesUpdated = DateTime.Now;
            if (overrideRebuildShoppingBag || _appCookies == null || !_appCookies.Equals(cookies))
            {
                _appCookies = cookies;
                OnPropertyChanged(nameof(AppCookies));
            }

            if (!string.IsNullOrEmpty(cookies.RPId))
            {
                var emailTask = _trackingService.Value.GetNotificationDetails();
                await emailTask.RunSafe();
                if (emailTask.IsCompleted && !emailTask.IsFaulted && !emailTask.IsCanceled)
                {
                    NotificationEmailAddress = emailTask.Result;
                }
            }
        }

        public string ManualAudienceSegment => AppCookies?.ManualAudienceSegment;

        /// <summary>
        /// The values of the audience segments named in the configuration's caching cookie list,
        /// joined with '|'.
        /// </summary>
        public string BloomReachCachingCookieValue =>
            string.Join("|", (AppConfig?.BloomReachCachingCookieList ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(key => AppCookies?.GetManualAudienceSegmentKeyValue(key.Trim()))
                .Where(value => !string.IsNullOrEmpty(value)));

        public string BloomReachUserID => CurrentSession?.VisitorId;

        #endregion

        #region Customer

        private bool _isLoggedIn;
        /// <summary>
        /// Signing in or out also ends or starts the anonymous session (IsAnonymous).
        /// </summary>
        public bool IsLoggedIn
        {
            get => _isLoggedIn;
            set
            {
                SetProperty(ref _isLoggedIn, value);
                IsAnonymous = !value;
            }
        }

        /// <summary>
        /// Recognised by the tracking cookies without having signed in.
        /// </summary>
        public bool IsSoftLoggedIn => !IsLoggedIn && !string.IsNullOrEmpty(AppCookies?.RPId);

        private bool _isAnonymous = true;
        public bool IsAnonymous
        {
            get => _isAnonymous;
            set => SetProperty(ref _isAnonymous, value);
        }

        private string _notificationEmailAddress;
        public string NotificationEmailAddress
        {
            get => _notificationEmailAddress;
            private set => SetProperty(ref _notificationEmailAddress, value);
        }

        private bool _isPinEnabled;
        public bool IsPinEnabled { get => _isPinEnabled; set => SetProperty(ref _isPinEnabled, value); }

        private bool _isPinRequired;
        public bool IsPinRequired { get => _isPinRequired; set => SetProperty(ref _isPinRequired, value); }

        private bool _pinAuthenticated;
        public bool PinAuthenticated { get => _pinAuthenticated; set => SetProperty(ref _pinAuthenticated, value); }

        private bool _hasComeFromLogin;
        public bool HasComeFromLogin { get => _hasComeFromLogin; set => SetProperty(ref _hasComeFromLogin, value); }

        private bool _newUserJourney;
        public bool NewUserJourney { get => _newUserJourney; set => SetProperty(ref _newUserJourney, value); }

        private bool _loggedInOffline;
        public bool LoggedInOffline { get => _loggedInOffline; set => SetProperty(ref _loggedInOffline, value); }

        private bool _forceSignOut;
        public bool ForceSignOut { get => _forceSignOut; set => SetProperty(ref _forceSignOut, value); }

        private bool _isVipCustomer;
        public bool IsVipCustomer { get => _isVipCustomer; set => SetProperty(ref _isVipCustomer, value); }

        private bool _isSaleEventMode;
        public bool IsSaleEventMode { get => _isSaleEventMode; set => SetProperty(ref _isSaleEventMode, value); }

        private bool _hasSubscribedToNewsletter;
        public bool HasSubscribedToNewsletter { get => _hasSubscribedToNewsletter; set => SetProperty(ref _hasSubscribedToNewsletter, value); }

        private string _subscribedEmail;
        public string SubscribedEmail { get => _subscribedEmail; set => SetProperty(ref _subscribedEmail, value); }

        private BrariTraAccountDetailsResponse _brariTraAccountDetails;
        public BrariTraAccountDetailsResponse BrariTraAccountDetails
        {
            get => _brariTraAccountDetails;
            set => SetProperty(ref _brariTraAccountDetails, value);
        }

        /// <summary>
        /// Reads the account from the order API and keeps a copy in the keychain for offline use.
        /// </summary>
        public async Task GetBrariTraDetails()
        {
            var details = await orderService.GetBrariTraAccountDetailsResponse();
            if (details != null)
            {
                keychainService.SaveBrariTraAccountDetailsResponse(details);
                BrariTraAccountDetails = details;
            }
        }

        public Task GetCachedBrariTraCardDetails()
        {
            BrariTraAccountDetails = keychainService.GetBrariTraAccountDetailsResponse();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Forgets the signed-in customer and opens a new anonymous session. The account details
        /// go too when isBrariTra is set.
        /// </summary>
        public async Task ResetUser(bool isBrariTra = false)
        {
            IsLoggedIn = false;
            PinAuthenticated = false;
            LoggedInOffline = false;
            NotificationEmailAddress = null;
            AppCookies = null;
            if (isBrariTra)
            {
                BrariTraAccountDetails = null;
            }

            CurrentSession = null;
            await InitAsync();
        }

        #endregion

        #region Device

        [Obsolete("Use IEssentials connectivity directly")]
        public bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// Raises IsConnected whenever the device's connectivity changes.
        /// </summary>
        public void SubscribeConnectivityChanged()
        {
            Connectivity.ConnectivityChanged -= OnConnectivityChanged;
            Connectivity.ConnectivityChanged += OnConnectivityChanged;
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e) =>
            OnPropertyChanged(nameof(IsConnected));

        public IAsyncDepartmentDataProvider DepartmentDataProvider => _departmentDataProvider.Value;

        public ApiRequestsLogViewModel ApiRequestsLog { get; } = new ApiRequestsLogViewModel();

        /// <summary>
        /// Empties the local object cache and writes the change to disk.
        /// </summary>
        public async Task ClearAllCaches()
        {
            await BlobCache.LocalMachine.InvalidateAll();
            await BlobCache.LocalMachine.Flush();
        }

        #endregion

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
