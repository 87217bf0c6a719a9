/*
 * Provides read-only environment settings. These include base URLs for the main, EPM, sizing
 * guide, stock, Zendesk and realtime services, CMS content locations and page ids, Syte
 * credentials and a LaunchDarkly key. Debugging and environment flags complete the set.
 * OnboardingShown is the only settable property, and ResetClearCacheOnAppLaunch and Reset are the
 * only methods.
 */
namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IAppSettingsProvider
    {
        string ShowDate { get; }
        bool ShouldRestartOnChurn { get; }
        string BaseApiUrl { get; }
        string DebugAdUrl { get; }
        string DeviceAdId { get; }
        bool OnboardingShown { get; set; }
        /// <summary>
        /// ClearCacheOnAppLaunch has no setter, so ResetClearCacheOnAppLaunch is the interface's
        /// only way to change it.
        /// </summary>
        bool ClearCacheOnAppLaunch { get; }
        bool SimulateCellular { get; }
        string CMSContentUrl { get; }
        string CMSBaseResourceUrl { get; }
        string CMSHomepagePageId { get; }
        string CmsHomepageVariantPageId { get; }
        string SyteApiBaseUrl { get; }
        string SyteApiAccountId { get; }
        string SyteApiKey { get; }
        string SyteTrackingBaseUrl { get; }

        string EnvironmentTitle { get; }
        string EpmBaseApiUrl { get; }
        string SizingGuideBaseApiUrl { get; }
        string StockServiceBaseApiUrl { get; }
        string ZendeskBaseApiUrl { get; }
        string RealtimePersonalisationBaseApiUrl { get; }
        string RealtimeIngressBaseApiUrl { get; }
        bool IsLiveEnvironment { get; }
        string Consumer { get; }
        bool ForceSecureApiCalls { get; }
        string LaunchDarklyEnvironmentKey { get; }
        
        string PdpPageId { get; }
        
        string AlbevioInstanceId { get; }

        void ResetClearCacheOnAppLaunch();
        void Reset();
    }
}
