/*
 * Drives the home screen. InitAsync loads the homepage either from a native CMS module context or
 * from an interactive CMS homepage, then starts a Monetate banner load without waiting for it.
 * When the CMS request errors before any content was ever loaded, the catalogue service's app
 * homepage is used instead, and portrait and landscape storefront content are picked from it. Both
 * load paths set InitComplete and raise a change for HomepageStorefrontContent when they finish.
 * The storefront content is cached across recycle and reuse, and the class also picks the Google
 * ad unit, maps image-map taps to areas and publishes a message that opens the FAQ page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Models;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        public HomeViewModel(ICatalogueService catalogueService,
                             ITinyMessengerHub messengerHub,
                             IImageMapProvider imageMapProvider,
                             IBannerService bannerService,
                             IFeatureService featureService,
                             IAccessibilityService accessibilityService,
                             ICmsContentContextFactory cmsContentContextFactory,
                             IAppSettingsProvider appSettingsProvider)
        {
            _catalogueService = catalogueService;
            _messengerHub = messengerHub;
            _imageMapProvider = imageMapProvider;
            ScreenName = "Home Page";
            _bannerService = bannerService;
            _featureService = featureService;
            _accessibilityService = accessibilityService;

            // The feature checks run only once, here, so IsNativeHomepage and the CMS page source
            // stay fixed for the life of this instance; a null page id from settings falls back to
            // "root".
            IsNativeHomepage = _featureService.IsFeatureActive("NativeHomepage");
            string pageId = this._featureService.IsFeatureActive("HomepageVariant") ?
                            appSettingsProvider.CmsHomepageVariantPageId :
                            appSettingsProvider.CMSHomepagePageId;
            _nativeHomepageContext = cmsContentContextFactory.CreateContext(
                new AlmeTix.Shared.CmsContent.Service.CmsContentSource(pageId ?? "root"),
                AlmeTix.Shared.CmsContent.Context.CmsContentRequestSource.Component);
        }

        public const string AdTrayScreenName = "HomepageAdTray";

        public override List<string> SupportedAdPositions => new List<string>() { "bottom", "top" };

        public bool ForceRefresh { get; set; }
        public bool IntelligentRecommendationsExpanded { get; set; }

        public StorefrontContent PortraitStorefrontContent { get; set; }
        public bool DidDismissAdTray { get; set; }

        public StorefrontContent LandscapeStorefrontContent { get; set; }

        /// <summary>
        /// Raised when the homepage's storefront content (either orientation) or banner changes.
        /// </summary>
        public StorefrontContent HomepageStorefrontContent => PortraitStorefrontContent;

        /// <summary>
        /// When showTimeRelease is true, the fallback homepage request passes timeReleaseDate;
        /// otherwise it passes an empty string.
        /// </summary>
        public bool showTimeRelease;
        public string timeReleaseDate;

        /// <summary>
        /// homeImageMap must be set before HotSpotTapped is called; homeImageMapRelativeTo is
        /// passed to the hotspot test for every area.
        /// </summary>
        public List<MapArea> homeImageMap;
        public int homeImageMapRelativeTo;

        /// <summary>
        /// Set by both homepage load paths and by the fallback load once they finish, whether or
        /// not any content arrived.
        /// </summary>
        public bool InitComplete;

        public CMSHomepage cmsHomepage;

        public string BannerUri => _bannerService.HomePageBannerUri;
        public bool IsNativeHomepage { get; }

        public bool IsCmsWebView =>
            this._featureService.IsFeatureActive("CMSWebView") &&
            !this._accessibilityService.IsScreenReaderEnabled;

        private readonly ICatalogueService _catalogueService;
        private readonly ITinyMessengerHub _messengerHub;
        private MonetateBannerContentData _bannerContent;

        IImageMapProvider _imageMapProvider;
        IBannerService _bannerService;
        IFeatureService _featureService;
        IAccessibilityService _accessibilityService;
        private readonly ICmsContentContext _nativeHomepageContext;

        public override string GoogleAdUnitId
        {
            get
            {
                // When the OsaBannerHomepage feature is on and the ad tray has not been dismissed,
                // the ad unit is looked up under the HomepageAdTray screen name instead of the
                // page's own ScreenName.
                string screenName = _featureService.IsFeatureActive("OsaBannerHomepage") &&
                                    !DidDismissAdTray ? AdTrayScreenName : ScreenName;
                return Ioc.Default.GetRequiredService<IClientSession>()?.AppConfig?.GetGoogleAdUnitID(screenName);
            }
        }

        public MonetateBannerContentData BannerContent
        {
            get => _bannerContent;
            set
            {
                _bannerContent = value;
                RaiseAndUpdate(ref _bannerContent, value, nameof(BannerContent));
            }
        }

        private IList<IRecommendedItem> _intelligentRecommendations = new List<IRecommendedItem>();

        public IList<IRecommendedItem> IntelligentRecommendations
        {
            get => _intelligentRecommendations;
            set
            {
                _intelligentRecommendations = value;
                RaiseAndUpdate(ref _intelligentRecommendations, value, nameof(IntelligentRecommendations));
            }
        }

        /// <summary>
        /// Starts as an empty list and is replaced only by a non-empty module set that was fetched
        /// without a service error.
        /// </summary>
        public IReadOnlyList<ICmsModule> NativeHomepageModules { get; private set; } = Array.Empty<ICmsModule>();
        public Homepage Homepage { get; set; }
        public bool NativeHomepageUpdated { get; set; }
        public bool NativeHomepageRequestSucceed { get; set; }

        /// <summary>
        /// Only the homepage load is awaited; the banner load is not, so BannerContent can change
        /// after InitAsync returns.
        /// </summary>
        public override async Task InitAsync()
        {
            await GetAppHomepageAsync();
            LoadMonetateBanner().FireAndForget();
        }

        private async Task GetAppHomepageAsync()
        {
            // The Busy object is disposed in a continuation that runs however the load task ends,
            // faults included; the native path runs on the thread pool through Task.Run.
            var busy = new Busy(this);
            Task task;
            if (IsNativeHomepage)
            {
                task = Task.Run(GetNativeHomepageAsync);
            }
            else
            {
                task = GetInteractiveCmsHomepageAsync();
            }

            await task.ContinueWith(_ => busy.Dispose());
        }

        private async Task GetNativeHomepageAsync()
        {
            // The change check is called only on a context that is already initialised; an
            // uninitialised context or a ForceRefresh counts as changed without asking.
            bool isContentChanged = !_nativeHomepageContext.Initialised ||
                                    await _nativeHomepageContext.CheckIfChangedAsync() ||
                                    ForceRefresh;

            // A context that never initialised and already reports a request error skips the
            // module fetch, because the fallback below covers that case.
            if (!_nativeHomepageContext.Initialised && _nativeHomepageContext.ServiceRequestError)
            {
                isContentChanged = false;
            }

            if (isContentChanged)
            {
                var updatedModules = await _nativeHomepageContext.GetModulesAsync();
                // An empty module result or a request error keeps the previous modules and leaves
                // NativeHomepageUpdated as it was.
                if (!_nativeHomepageContext.ServiceRequestError && updatedModules.Any())
                {
                    NativeHomepageModules = updatedModules;
                    NativeHomepageUpdated = true;
                }
            }

            // The fallback is used only when no content was ever loaded; after a successful first
            // load, a later error keeps the last modules and still counts as a success.
            if (_nativeHomepageContext.ServiceRequestError && !_nativeHomepageContext.Initialised)
            {
                await GetFallBackCMSHomepageAsync();
            }
            else
            {
                NativeHomepageRequestSucceed = true;
            }

            InitComplete = true;
            Raise(nameof(HomepageStorefrontContent));
        }

        private async Task GetInteractiveCmsHomepageAsync()
        {
            // A new CMSHomepage is built and initialised on every call; on a request error the
            // fallback is loaded, and the new instance is still passed on so
            // DecideIfHomepageNeedsUpdating can choose whether to keep it.
            var cmsHomepageContent = new CMSHomepage();
            await cmsHomepageContent.InitAsync();

            if (cmsHomepageContent.ServiceRequestError)
            {
                await GetFallBackCMSHomepageAsync();
            }

            DecideIfHomepageNeedsUpdating(cmsHomepageContent);

            InitComplete = true;
            Raise(nameof(HomepageStorefrontContent));
        }

        /// <summary>
        /// Chooses which CMSHomepage to keep and sets its ContentUpdated flag. The new one replaces
        /// the old on a first successful load, when the old reports that it should be updated, or
        /// on ForceRefresh. On a first load that errored, the new one is kept but flagged as not
        /// updated, and otherwise the old one stays and is flagged as not updated. With no old
        /// homepage and a new one that is neither initialised nor errored, nothing is stored, and
        /// ForceRefresh is reset in every case.
        /// </summary>
        private void DecideIfHomepageNeedsUpdating(CMSHomepage updatedCmsHomepage)
        {
            if ((this.cmsHomepage == null &&
                 updatedCmsHomepage.Initialised) ||
                cmsHomepage?.ShouldContentBeUpdated(updatedCmsHomepage) == true ||
                this.ForceRefresh ==
                true)
            {
                cmsHomepage = updatedCmsHomepage;
                cmsHomepage.ContentUpdated = true;
            }
            else if (this.cmsHomepage == null &&
                     updatedCmsHomepage.ServiceRequestError)
            {
                cmsHomepage = updatedCmsHomepage;
                cmsHomepage.ContentUpdated = false;
            }
            else if (cmsHomepage != null)
            {
                cmsHomepage.ContentUpdated = false;
            }

            ForceRefresh = false;
        }

        public async Task LoadMonetateBanner()
        {
            if (_featureService.IsFeatureActive("MonetateBanners"))
            {
                using (new Busy(this))
                {
                    var monetateService = Ioc.Default.GetRequiredService<IMonetateService>();
                    var bannerTask = monetateService.GetDecisionResponse(MonetatePageType.Home);
                    await TaskRunner.RunSafe(bannerTask);
                    // Only a task that ran to completion is filtered; a faulted or cancelled
                    // decision request gives a null banner.
                    var bannerReg = bannerTask.Status == TaskStatus.RanToCompletion
                        ? monetateService.FilterBannerContent(bannerTask.Result)
                        : null;
                    // A banner with an image replaces the current one and its image is preloaded;
                    // otherwise a current banner that has an image is replaced by the result,
                    // which is null or has no image URL, so a stale image is not kept.
                    if (!string.IsNullOrEmpty(bannerReg?.ImageURL))
                    {
                        BannerContent = bannerReg;
                        Ioc.Default.GetRequiredService<IImageService>().ExecutePreloadImage(bannerReg?.ImageURL);
                    }
                    else
                    {
                        if (BannerContent?.ImageURL != null)
                        {
                            BannerContent = bannerReg;
                        }
                    }
                }
            }
        }

        private async Task GetFallBackCMSHomepageAsync()
        {
            var busy = new Busy(this);
            try
            {
                // Homepage is cleared first, so a failed request leaves it null and both
                // storefront contents end up null.
                Homepage = null;
                Task<Homepage> homePageTask;
                if (showTimeRelease)
                {
                    homePageTask = _catalogueService.GetAppHomepageAsync(timeReleaseDate, string.Empty);
                }
                else
                {
                    homePageTask = _catalogueService.GetAppHomepageAsync(string.Empty, string.Empty);
                }

                await TaskRunner.RunSafe(homePageTask);

                if (homePageTask.Status == TaskStatus.RanToCompletion)
                {
                    Homepage = homePageTask.Result;
                }

                PortraitStorefrontContent = GetStorefrontContent(Homepage?.Content?.Storefront?.StorefrontContent);
                LandscapeStorefrontContent = GetStorefrontContent(Homepage?.Content?.Storefront?.StorefrontContent,
                                                                  Orientation.Landscape);
                InitComplete = true;
            }
            finally
            {
                busy?.Dispose();
            }
        }

        public override async Task PrepareForRecycle()
        {
            // Both storefront contents are cached under their property names, which
            // PrepareForReUse reads back.
            await this.CacheValue(PortraitStorefrontContent, nameof(PortraitStorefrontContent));

            await this.CacheValue(LandscapeStorefrontContent, nameof(LandscapeStorefrontContent));
        }

        public override async Task PrepareForReUse()
        {
            // Each value is restored on its own, so a missing cache entry for one orientation sets
            // only that one to null; the storefront change is raised after both.
            try
            {
                PortraitStorefrontContent = await
                                                this.GetFromCache<StorefrontContent>(nameof(PortraitStorefrontContent));
            }
            catch (KeyNotFoundException)
            {
                PortraitStorefrontContent = null;
            }

            try
            {
                LandscapeStorefrontContent = await
                                                 this.GetFromCache<StorefrontContent>(nameof(LandscapeStorefrontContent));
            }
            catch (KeyNotFoundException)
            {
                LandscapeStorefrontContent = null;
            }

            Raise(nameof(HomepageStorefrontContent));
        }

        /// <summary>
        /// Returns the first entry whose ImgOrientation equals the orientation name ignoring case,
        /// so "PORTRAIT" or "portrait" matches Orientation.Portrait; null entries never match, a
        /// null list gives null, and the orientation defaults to portrait.
        /// </summary>
        private static StorefrontContent GetStorefrontContent(List<StorefrontContent> storefrontContentList,
                                                              Orientation imageOrientation = Orientation.Portrait)
        {
            return storefrontContentList?
                   .Where(content =>
                              content?.ImgOrientation?.ToLower() == imageOrientation.ToString().ToLower())
                   .ToList().FirstOrDefault();
        }

        /// <summary>
        /// Returns the first area, in map order, that the provider reports as tapped and that has
        /// an ApiUrl; a tapped area without an ApiUrl is passed over so a later overlapping area
        /// can still match, and null means no linked area was hit.
        /// </summary>
        public MapArea HotSpotTapped(Point location, Rectangle bounds)
        {
            foreach (var area in homeImageMap)
            {
                if (_imageMapProvider.WasAnyHotspotTapped(
                        new Point(location.X, location.Y),
                        bounds,
                        new Tuple<string, string>(area.Shape, area.Coords), homeImageMapRelativeTo))
                {
                    if (area.ApiUrl != null)
                    {
                        return area;
                    }
                }
            }

            return null;
        }

        public void NavigateToFaq()
        {
            // The publish is not awaited; subscribers receive a help-page storefront selection for
            // the faqs page id.
            _messengerHub.PublishAsync(new CMSStorefrontSelectedMessage
            {
                IsHelpPage = true,
                PageId = "faqs",
            });
        }
    }
}
