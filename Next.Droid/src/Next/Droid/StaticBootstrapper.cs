/*
 * Fills the Android app's dependency-injection service collection in a fixed order: a first group
 * of platform services, then the shared TelmeZo registrations, then a second platform group, then
 * the view and fragment providers with their view-model mappings, then app components and a last
 * small group. Most entries are singletons; the few transient ones give a new instance on every
 * resolve. The view and fragment providers are built up front from an already built provider and
 * filled with view-model-to-page mappings. They are then added as instances, so the mappings exist
 * before any page is requested. RegisterServices is the only public entry and drives every step.
 */
using System;
using Prisatix.Xamarin;
using Exponea;
using Next.Droid.Helpers;
using Next.Droid.KeepMeInTheLoop;
using Next.Droid.Platform.Infrastructure;
using Next.Droid.Platform.Services;
using Next.Droid.Providers;
using TelmeZo;
using TelmeZo.Services.Interfaces;
using Next.Droid.SizingGuide;
using Next.Droid.Fragments;
using Next.Droid.Fragments.Home;
using TelmeZo.ViewModels;
using NorvaVio.Shared.Providers;
using AlmeTix.Android.GoogleAds;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.LingeriePass;
using AlmeTix.Android.Services;
using AlmeTix.Android.Services.Interfaces;
using AlmeTix.Android.ShoppingBag;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Android.StoreReview;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.Forms;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.GoogleAds;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Home;
using AlmeTix.Shared.Homepage;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Infrastructure.BotManager;
using AlmeTix.Shared.Infrastructure.Branch;
using AlmeTix.Shared.Infrastructure.Exponea;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Infrastructure.RealtimeIngressTracking;
using AlmeTix.Shared.Infrastructure.SearchPixelTracking;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Infrastructure;
using AlmeTix.Shared.Infrastructure.Network;
using AlmeTix.Android.PdfViewer;
using AlmeTix.Shared.IntelligentRecommendations;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.PdfViewer;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Pages.InAppMessages;
using AlmeTix.Shared.ProductPeek;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.SizeSelection;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.SizingGuide;
using AlmeTix.Shared.StoreReview;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.VideoInApp;
using AlmeTix.Shared.Pages.BrandsDirectory;
using AlmeTix.Shared.Pages.Contingency;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using AlmeTix.Shared.ViewModels.InAppMessage;
using AlmeTix.Shared.ViewModels.Interfaces;
using AlmeTix.Shared.VisualSearch;
using AlmeTix.Android.Multiselect;
using IExponeaSdk = Exponea.IExponeaSdk;

// ReSharper disable once CheckNamespace
namespace Next.Droid
{
    /// <summary>
    /// Holds no state: each method only appends to the IServiceCollection it is given, so calling
    /// RegisterServices twice adds the registrations written here twice.
    /// </summary>
    public static class StaticBootstrapper
    {
        /// <summary>
        /// The serviceProvider passed in is a separate, already built provider, used only to
        /// construct the view and fragment providers. The start passes Ioc.Default, whose container
        /// receives each service as it is added here.
        /// </summary>
        public static void RegisterServices(IServiceCollection services, IServiceProvider serviceProvider)
        {
            // With Microsoft.Extensions.DependencyInjection, resolving a single service gives the
            // last registration of its type, so a later registration of any type in this group,
            // including one made by the TelmeZo bootstrapper, would take precedence. Store review
            // and Google ad analytics are transient, so each resolve creates a new instance.
            services.AddTransient<IStoreReview, StoreReviewImplementation>()
                    .AddTransient<IGoogleAdAnalytics, GoogleAdAnalytics>()
                    .AddSingleton<IGoogleAdServiceMetadata, GoogleAdServiceMetadata>()
                    .AddSingleton<IGoogleAdService, GoogleAdService>()
                    .AddSingleton<IFacebookService, AndroidFacebookService>()
                    .AddSingleton<IExponeaTrackingService, ExponeaTrackingService>()
                    .AddSingleton<IExponeaSdk, ExponeaSdk>()
                    .AddSingleton<ICookieService, CookieService>()
                    .AddSingleton<IAndroidGlobalCookieService, AndroidGlobalCookieService>()
                    .AddSingleton<AlmeTix.Android.Services.UITestBackdoorService>(
                        new[] { typeof(IUITestBackdoorService), typeof(IUITestBackdoorSetupService) })
                    .AddSingleton<IBranchLinkCreator, BranchLinkCreator>()
                    .AddSingleton<IStatusBarHeightProvider, StatusBarHeightProvider>()
                    .AddSingleton<IStatusBarChange, StatusBarChange>()
                    .AddSingleton<INotificationPermissionService, NotificationPermissionService>()
                    .AddSingleton<ITypefaceLoadingProvider, TypefaceLoadingProvider>()
                    .AddSingleton<IRealtimeIngressTrackingEventCollectionService, RealtimeIngressTrackingEventCollectionService>()
                    .AddSingleton<IPixelTrackingEventCollectionService, PixelTrackingEventCollectionService>()
                    .AddSingleton<IFirebaseStrings, FirebaseStrings>()
                    .AddSingleton<IFirebaseRemoteConfigService, FirebaseRemoteConfigService>()
                    .AddSingleton<IDeepLinkService, DeepLinkService>()
                    .AddSingleton<ITypefaceProvider, TypefaceProvider>()
                    .AddSingleton<ILocale, Next.Droid.Platform.Services.LocaleDroid>()
                    .AddSingleton<IAppSettingsProvider, AppSettingsProvider>()
                    .AddSingleton<ICyfMonitorWrapper, CyfMonitorWrapper>()
                    .AddSingleton<IHttpClientFactory, HttpClientFactory>();

            // Runs between the two platform groups with the same serviceProvider, so the shared
            // registrations sit after the first group and before everything added below it.
            TelmeZo.Infrastructure.StaticBootstrapper.RegisterServices(services, serviceProvider);
            
            services.AddSingleton<IKeepMeInTheLoopViewManager, KeepMeInTheLoopViewManager>()
                    .AddSingleton<IConnectivityHelper, ConnectivityHelper>()
                    .AddSingleton<IKeyboardService, KeyboardService>()
                    .AddTransient<IPdfUrlService, PdfUrlService>()
                    .AddSingleton<IBiometricService, BiometricService>()
                    .AddSingleton<ISizingGuideFragmentFactory, SizingGuideFragmentFactory>()
                    .AddSingleton((System.Func<IServiceProvider, IPrisatix>)(_ => Agent.Instance))
                    .AddSingleton<IFallBackImageLocator, FallBackImageLocator>()
                    .AddSingleton<DynamicTypeHelper>(typeof(IDynamicTypeHelper), typeof(BaseDynamicTypeHelper))
                    .AddSingleton<IPixelDipConverterProvider, PixelDipConverterProvider>()
                    .AddSingleton<IFragmentProvider, FragmentProvider>()
                    .AddSingleton<IImageMapProvider, ImageMapProvider>()
                    .AddSingleton<IAndroidViewStyleApplicator, AndroidViewStyleApplicator>()
                    .AddSingleton<IAndroidLabelStyleApplicator, AndroidLabelStyleApplicator>()
                    .AddSingleton<IAndroidLabelButtonStyleApplicator, AndroidLabelButtonStyleApplicator>()
                    .AddSingleton<IAndroidButtonStyleApplicator, AndroidButtonStyleApplicator>()
                    .AddSingleton<IAndroidSplashViewStyleApplicator, AndroidSplashViewStyleApplicator>()
                    .AddTransient<IAccessibilityService, AccessibilityService>()
                    .AddSingleton<System.Net.Http.HttpMessageHandler, Xamarin.Android.Net.AndroidClientHandler>()
                    .AddSingleton<IHapticFeedbackService, HapticFeedbackService>()
                    .AddSingleton<ILocation, LocationDroid>()
                    .AddSingleton<ICampaignDetailsExtractor, CampaignDetailsExtractor>()
                    .AddSingleton<IAnalyticsService, AnalyticsDroid>();
            
            // Placed after the group above, so the prebuilt IFragmentProvider instance is the
            // later registration of that type.
            RegisterViewAndFragmentProviders(services, serviceProvider);

            // Fonts, configuration, banners and control styles, registered by the helper below.
            RegisterAppComponents(services);

            // Added last, so these types take precedence over any earlier registration of the same
            // types.
            services.AddSingleton<IKeychainService, KeychainService>()
                .AddSingleton<IImageViewDataProvider, AndroidImageViewDataProvider>()
                .AddSingleton<IContingencyModeProvider, Next.Droid.Providers.ContingencyModeProvider>()
                .AddSingleton<IFormsImageProvider, FormsImageProvider>();
        }

        /// <summary>
        /// Builds both providers and adds them as instances before calling Register on them. This
        /// order works because the container keeps a reference to each instance, so mappings added
        /// after AddSingleton are visible in what it returns.
        /// </summary>
        private static void RegisterViewAndFragmentProviders(
            IServiceCollection services,
            IServiceProvider serviceProvider)
        {
            // Built eagerly from the passed-in provider rather than resolved later from the
            // collection, because the Register calls below need a live object now.
            var fragmentProvider =
                serviceProvider.Construct<FragmentProvider>();
            var viewProvider = serviceProvider.Construct<AndroidViewProvider>();

            services.AddSingleton<IFragmentProvider>(fragmentProvider);
            services.AddSingleton<IAndroidViewProvider>(viewProvider);

            // The shared layer fills the same view provider before the Android-specific mappings
            // below are added.
            TelmeZo.Infrastructure.StaticBootstrapper.RegisterViews(viewProvider);
            
            // Each call maps a view-model type to the page or fragment type shown for it. Some
            // keys are interfaces, such as IPlpViewModel, and others are concrete view models,
            // exactly as written.
            fragmentProvider.Register(typeof(BrandsDirectoryViewModel), typeof(BrandsDirectoryPage));
            fragmentProvider.Register(typeof(IPlpViewModel), typeof(PlpPage));
            fragmentProvider.Register(typeof(SizeSelectorViewModel), typeof(SizeSelectorPage));
            fragmentProvider.Register(typeof(SizeSelectorReducedViewModel), typeof(SizeSelectorReducedPage));
            fragmentProvider.Register(typeof(KeepMeInTheLoopBannerViewModel), typeof(KeepMeInTheLoopBanner));
            fragmentProvider.Register(typeof(KeepMeInTheLoopSummaryViewModel), typeof(KeepMeInTheLoopSummaryPage));
            fragmentProvider.Register(typeof(KeepMeInTheLoopNotificationViewModel), typeof(KeepMeInTheLoopNotificationPage));
            fragmentProvider.Register(typeof(KeepMeInTheLoopOnboardingViewModel), typeof(KeepMeInTheLoopOnboardingPage));
            fragmentProvider.Register(typeof(IRecommendationViewModel), typeof(RecommendationPage));
            fragmentProvider.Register(typeof(PdpComponentHostViewModel), typeof(PdpComponentHostPage));
            fragmentProvider.Register(typeof(CmsBannerViewModel), typeof(CmsBannerView));
            fragmentProvider.Register(typeof(LightboxViewModel), typeof(LightboxPage));
            fragmentProvider.Register(typeof(ISizingGuideViewModel), typeof(SizingGuidePage));
            fragmentProvider.Register(typeof(SubscribeViewModel), typeof(SubscribeView));
            fragmentProvider.Register(typeof(SizeSelectionViewModel),typeof(SizeSelectionPage));
            fragmentProvider.Register(typeof(EvoucherDesignSelectorViewModel), typeof(EvoucherDesignSelectorPage));
            fragmentProvider.Register(typeof(EvoucherDetailsSelectorViewModel), typeof(EvoucherDetailsSelectorPage));
            fragmentProvider.Register(typeof(GiftCardDeliveryDetailsSelectorViewModel), typeof(GiftCardDeliveryDetailsSelectorPage));
            fragmentProvider.Register(typeof(GiftCardDetailsSelectorViewModel), typeof(GiftCardDetailsSelectorPage));
            fragmentProvider.Register(typeof(IHomepageViewModel), typeof(HomepagePage));
            fragmentProvider.Register(typeof(ColorPopupViewModel), typeof(ColorPopupPage));
            fragmentProvider.Register(typeof(CmsPreviewViewModel), typeof(CmsPreviewPage));
            fragmentProvider.Register(typeof(VideoPageViewModel), typeof(VideoPage));
            fragmentProvider.Register(typeof(ShoppingBagCmsContentViewModel), typeof(ShoppingBagCmsContentView));
            fragmentProvider.Register(typeof(UspBannerViewModel), typeof(UspBannerView));
            fragmentProvider.Register(typeof(ProductPeekViewModel), typeof(ProductPeekPage));
            fragmentProvider.Register(typeof(CmsContentViewModel), typeof(AlmeTix.Shared.CmsControl.CmsContentView));
            fragmentProvider.Register(typeof(ContingencyViewModel), typeof(ContingencyPage));
            fragmentProvider.Register(typeof(FindSimilarCarouselViewModel), typeof(FindSimilarCarouselPage));
            fragmentProvider.Register(typeof(FindSimilarViewModel), typeof(FindSimilarPage));
            fragmentProvider.Register(typeof(VisualSearchSelectionViewModel), typeof(VisualSearchSelectionPage));

            // A two-step chain: the bag item view model maps to its view holder type, and the next
            // line maps that holder type to its layout resource.
            viewProvider.Register(typeof(ShoppingBagItemViewModel), typeof(ShoppingBagPhoneItemViewHolder));
            // This overload pairs a type with a layout resource value instead of another type.
            viewProvider.Register(typeof(ShoppingBagPhoneItemViewHolder), ShoppingBagPhoneItemViewHolder.LayoutResource);
            
            // Home screen pieces: the footer and category bar are hosted as fragments.
            fragmentProvider.Register(typeof(IHomeFooterViewModel), typeof(HomeFooterFragment));
            fragmentProvider.Register(typeof(HomeCategoryBarViewModel), typeof(HomeCategoryBarFragment));
            // Goes to the view provider, not the fragment provider, so product summaries are built
            // as plain views.
            viewProvider.Register(typeof(IProductSummaryViewModel), typeof(ProductSummaryView));
            fragmentProvider.Register(typeof(AdTrayViewModel), typeof(AdTrayFragment));
            fragmentProvider.Register(typeof(LingeriePassRecommendationViewModel), typeof(LingeriePassRecommendationPage));
            fragmentProvider.Register(typeof(LingeriePassDetailsViewModel), typeof(LingeriePassOptionsFragment));
            fragmentProvider.Register(typeof(MultiselectViewModel), typeof(MultiselectFragment));
        } 

        /// <summary>
        /// App-level components kept apart from the platform services; each entry is a singleton.
        /// </summary>
        private static void RegisterAppComponents(IServiceCollection services)
        {
            services.AddSingleton<IFontProvider, FontProvider>();
            services.AddSingleton<IConfigurationProvider, ConfigurationProvider>();
            // One BannerProvider class is exposed under both IBannerProvider and IBannerService
            // through the type-list overload.
            services.AddSingleton<BannerProvider>(typeof(IBannerProvider), typeof(IBannerService));
            // Fully qualified to pick the ControlStyleProvider from NorvaVio.Shared.Providers.
            services.AddSingleton<IControlStyleProvider, NorvaVio.Shared.Providers.ControlStyleProvider>();
        }
    }
}
