/*
 * Holds the app-wide session state that is shared through dependency injection. That state covers
 * login, PIN and customer flags, the selected country and language, content and application
 * configuration, cookies and BrariTra account details. It also exposes async operations that
 * initialise, refresh, update or reset that state. Because it extends INotifyPropertyChanged,
 * views can bind to its properties. The interface declares InitAsync and InitLaunchDarklyAsync as
 * separate tasks and does not tie them to any order. Members marked Obsolete make callers get
 * compiler warnings that name their replacements.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using AlmeTix.Shared.Configuration;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.DebuggingTools;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.Providers
{
    // This interface is for the main app's DI. Must be added to the app's startup via the CreateHostBuilder()
    // extension  method
    public interface IClientSession : INotifyPropertyChanged
    {
        /// <summary>
        /// Declared in addition to the PropertyChanged event inherited from INotifyPropertyChanged,
        /// so a listener has to choose which of the two events it subscribes to.
        /// </summary>
        event PropertyChangedEventHandler CurrentSessionPropertyChanged;

        Task InitAsync();
        Task InitLaunchDarklyAsync();

        IContentConfiguration ContentConfig { get; set; }

        IApplicationConfiguration AppConfig { get; set; }

        bool IsCheckoutEnabled { get; }
        bool IsLoggedIn { get; set; }
        bool IsSoftLoggedIn { get; }
        /// <summary>
        /// IsLoggedIn and IsAnonymous are both settable on their own, while IsSoftLoggedIn is
        /// read-only. Nothing in this contract keeps the three flags consistent with one another.
        /// </summary>
        bool IsAnonymous { get; set; }

        Task RefreshSessionAndVisitorIDsAsync();
        /// <summary>
        /// overrideRebuildShoppingBag defaults to false, so a plain call leaves the shopping bag
        /// rebuild handling as it is.
        /// </summary>
        Task UpdateApplicationCookies(bool overrideRebuildShoppingBag = false);

        string CMSWebViewBaseResourceURL { get; }
        string CMSWebViewContentURL { get; }

        Country Country { get; set; }

        string SelectedLanguageCode { get; }

        [Obsolete("Use IFeatureService.IsFeatureActive")]
        bool FeatureIncluded(string featureKey);

        [Obsolete("Use IFeatureService.IsFeatureActive")]
        bool FeatureEnabled(string featureKey);

        string NotificationEmailAddress { get; }

        [Obsolete("Use IEssentials connectivity directly")]
        bool IsConnected { get; }

        bool CollectionExcluded(string departmentName);

        /// <summary>
        /// requestMonetateFeatures defaults to false, so callers must opt in to asking for those
        /// features along with the content configuration for the given rpid.
        /// </summary>
        Task UpdateContentConfig(string rpid, bool requestMonetateFeatures = false);

        /// <summary>
        /// Both timestamps are nullable, so readers must handle the case where no time has been
        /// recorded.
        /// </summary>
        DateTime? LastTimeApplicationCookiesUpdated { get; set; }
        DateTime? LastTimeMergeBagHappened { get; set; }

        bool IsPinEnabled { get; set; }
        bool IsPinRequired { get; set; }
        bool PinAuthenticated { get; set; }

        bool HasComeFromLogin { get; set; }
        bool NewUserJourney { get; set; }

        bool LoggedInOffline { get; set; }

        bool ForceSignOut { get; set; }

        bool IsVipCustomer { get; set; }
        bool IsSaleEventMode { get; set; }

        IAsyncDepartmentDataProvider DepartmentDataProvider { get; }


        void SubscribeConnectivityChanged();
        Task<ApplicationCookies> GetApplicationsCookiesFromTrackingService();

        ISession CurrentSession { get; set; }

        BrariTraAccountDetailsResponse BrariTraAccountDetails { get; set; }

        ApiRequestsLogViewModel ApiRequestsLog { get; }

        string OrderTrackingTargetUrl();

        /// <summary>
        /// Defaults to false, so BrariTra handling is only asked for explicitly.
        /// </summary>
        Task ResetUser(bool isBrariTra = false);
        string CmsEndpoint { get; set; }

        string BloomReachCachingCookieValue { get; }
        string BloomReachUserID { get; }
        Task GetBrariTraDetails();

        Task GetCachedBrariTraCardDetails();

        string CookieUrl { get; set; }

        bool HasSubscribedToNewsletter { get; set; }
        string SubscribedEmail { get; set; }

        IApplicationCookies AppCookies { get; set; }

        IAppSettingsProvider ApplicationSettingsProvider { get; }

        /// <summary>
        /// Returns a ContentConfigUpdateType rather than a bool, so the caller learns what kind of
        /// difference exists and not only whether there is one.
        /// </summary>
        ContentConfigUpdateType IsContentConfigDifferent(IContentConfiguration newContentConfig);

        Task ClearAllCaches();

        string FormattedLanguageCode { get; }
    }
}
