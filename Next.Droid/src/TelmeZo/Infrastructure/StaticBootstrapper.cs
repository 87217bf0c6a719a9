/*
 * Builds the app's dependency-injection setup at startup. RegisterServices adds the app's services
 * to an IServiceCollection, mostly as singletons and partly as transients that are created anew on
 * every resolve. It then hands off to RegisterAppComponents, which builds the view-model provider
 * and the forms view provider, registers both as ready-made instances, and lets the Bootstrapper
 * add its own services, view models and forms views to those same objects. RegisterViews fills a
 * separate IViewProvider with page mappings, and PostPlatformBootstrapperRegistration adds the
 * shopping-bag view model as a step of its own. With Microsoft.Extensions.DependencyInjection, the
 * last registration of a service type is the one a single resolve returns, so the order of these
 * calls decides which implementation wins.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Helpers;
using TelmeZo.Infrastructure.Interfaces;
using TelmeZo.Models;
using TelmeZo.Providers;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using TelmeZo.Services.Storefront;
using TelmeZo.ViewModels;
using ValvaVexClient.Shared;
using AlmeTix.Shared.AppReviewService;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.CmsContent;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Epm;
using AlmeTix.Shared.Epm.Modellers.EpmMegaNav;
using AlmeTix.Shared.Epm.Modellers.Pdp;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Epm.SizingGuide;
using AlmeTix.Shared.Epm.StockService;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Home;
using AlmeTix.Shared.Homepage;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Infrastructure.LaunchDarkly;
using AlmeTix.Shared.IntelligentRecommendations;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.PdfViewer;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.ProductPeek;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent;
using AlmeTix.Shared.SaleEvent.Banners;
using IBannerService = AlmeTix.Shared.SaleEvent.Banners.IBannerService;
using AlmeTix.Shared.SaleEvent.WishList;
using AlmeTix.Shared.SeoPills;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Cms;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Services.Syte;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.SizingGuide;
using AlmeTix.Shared.Albevio;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.VideoInApp;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.Interfaces;
using AlmeTix.Shared.ViewModels.ProductList;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using AlmeTix.Shared.VisualSearch;
using TinyMessenger;

namespace TelmeZo.Infrastructure
{
    /// <summary>
    /// Holds no state: every method works only on the collection or provider passed in, so each
    /// method runs only as often as the host calls it.
    /// </summary>
    public static class StaticBootstrapper
	{
		/// <summary>
		/// The serviceProvider argument is not used for the registrations here. It is passed on to
		/// RegisterAppComponents, where the view-model provider keeps it and the forms view
		/// provider is built from it, so it must already be able to resolve what those two need.
		/// </summary>
		public static void RegisterServices(IServiceCollection services, IServiceProvider serviceProvider)
		{
            // A singleton hub means every subscriber and publisher that resolves ITinyMessengerHub
            // talks through the same instance; a transient hub would give each consumer a private
            // hub and messages would never reach other components.
            services.AddSingleton<ITinyMessengerHub, TinyMessengerHub>();
            services.AddSingleton<ISchedulerTimer, SchedulerTimer>();
			services.AddSingleton<ITranslationProvider, TranslationProvider>();
			services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
			// The instance overload infers the service type as TimeProvider, so consumers asking
			// for TimeProvider get the system clock. This sits alongside IDateTimeProvider rather
			// than replacing it, and both can be resolved.
			services.AddSingleton(TimeProvider.System);
            services.AddSingleton<IDeviceDetail, DeviceDetail>();
			services.AddSingleton<ITaskHelper, TaskHelper>();

			services.AddSingleton<IHelpService, HelpService>();

			services.AddSingleton<IOrderService, OrderService>();

			services.AddSingleton<IStoreService, StoreService>();
			services.AddSingleton<ISearchSuggestionService, SearchSuggestionService>();
			services.AddSingleton<IAsyncDepartmentDataProvider, AsyncDepartmentDataProvider>();
            // This overload takes the implementation as its type argument and the service types as
            // arguments, so ClientSession is registered under both IClientSession and
            // IManualAudienceSegmentSource in one call rather than by two separate AddSingleton
            // calls.
            services.AddSingleton<ClientSession>(typeof(IClientSession), typeof(IManualAudienceSegmentSource));

            // Transient, so each consumer gets its own handler. If a singleton takes it in its
            // constructor, that handler lives as long as the singleton.
            services.AddTransient<IApiRequestHandler, ApiRequestHandler>();

            services.AddSingleton<ITrackingService, TrackingService>();

            services.AddSingleton<IMonetateService, MonetateService>();
            services.AddSingleton<IAnalyticsUrlAppender, AnalyticsUrlAppender>();
            services.AddSingleton<IPixelTrackingService, PixelSearchTrackingService>();

            // Registered under its concrete type as well as the interface, so code can ask for
            // either FavouritesDataContext or IFavouritesDataContext.
            services.AddSingleton<FavouritesDataContext>(typeof(FavouritesDataContext), typeof(IFavouritesDataContext));

            services.AddSingleton<ICmsBannerService, CmsBannerService>();

            services.AddSingleton<IDeviceInformationService, DeviceInformationService>();

			// Providers
            services.AddSingleton<IEmailValidationProvider, EmailValidationProvider>();
			services.AddSingleton<IPriceFormatProvider, PriceFormatProvider>();
			services.AddSingleton<IImageMapProvider, ImageMapProvider>();
			services.AddSingleton<IItemCodeFormatProvider, ItemCodeFormatProvider>();

			services.AddSingleton<IImageServiceFailureHelper, ImageServiceFailureHelper>();

            services.AddSingleton<IProductDescriptionHelper, ProductDescriptionHelper>();

			services.AddSingleton<IBrandsDataService, BrandsDataService>();
			services.AddSingleton<IEssentials, Essentials>();
			services.AddSingleton<ICmsService, CmsService>();
			// Any consumer of IKeyValueStorageService gets this implementation unless a later
			// registration of the same interface in this method or the Bootstrapper replaces it.
			services.AddSingleton<IKeyValueStorageService, AkavacheKeyValueStorageService>();
			services.AddSingleton<IGroupedCollectionOffsetCalculationService, GroupedCollectionOffsetOffsetCalculationService>();

            services.AddSingleton<IKeepMeInTheLoopService, KeepMeInTheLoopService>();
            services.AddSingleton<ICookieMessageService, CookieMessageService>();
            // Client Configuration
            services.AddSingleton<FeatureService>(typeof(IFeatureService), typeof(IFeatureSetupService));

            // Epm
            services.AddSingleton<IEpmProductService, EpmProductService>();
            services.AddSingleton<IEpmProductSummaryService, EpmProductSummaryService>();
            services.AddSingleton<IEpmSearchService, EpmSearchService>();
            services.AddSingleton<IEpmNavigationService, EpmNavigationService>();

            services.AddSingleton<ILaunchDarklyService, LaunchDarklyService>();
            services.AddSingleton<IStockService, StockService>();
            // Same multi-type overload as ClientSession: CatalogueService answers both
            // ICatalogueService and ITPCatalogueProvider.
            services.AddSingleton<CatalogueService>(typeof(ICatalogueService), typeof(ITPCatalogueProvider));
            services.AddSingleton<ILoggingProvider, LoggingProvider>();
            // Price formatting and international settings are both served by ClientSession-named
            // implementations, which depend on session state. Keep them singletons like
            // ClientSession, or each resolve would build a new formatter.
            services.AddSingleton<IPriceFormatter, ClientSessionPriceFormatter>();
            services.AddSingleton<IInternationalService, ClientSessionInternationalService>();
            // The PLP helpers from here to PlpMappingServiceV2 are transient, so each PLP screen
            // or factory that resolves them gets its own instance instead of sharing state with
            // other screens.
            services.AddTransient<IPlpPriceFormatter, PlpPriceFormatter>();
            // IBannerService here is the sale-event banner interface named by the using alias
            // above, not ICmsBannerService. Removing the alias would make this name refer to
            // whatever IBannerService the other imports supply, or fail to compile if more than
            // one matches.
            services.AddTransient<IBannerService, BannerService>();
            services.AddTransient<IPlpMessengerService, PlpMessengerService>();
            services.AddTransient<IPlpMappingService, PlpMappingService>();
            // The original and V2 mapping services are registered under separate interfaces, so
            // both remain resolvable and each consumer picks one by the interface it asks for.
            services.AddTransient<IPlpMappingServiceV2, PlpMappingServiceV2>();

            services.AddSingleton<IFavouritesService, FavouritesService>();
            services.AddTransient<INavigationUrlParserService, NavigationUrlParserService>();
            services.AddTransient<IStorefrontService, StorefrontService>();
            services.AddTransient<ICmsUrlProvider, CmsUrlProvider>();
            // As a singleton there is one queue per provider, so every consumer adds to and reads
            // from the same queue.
            services.AddSingleton<IAnalyticsServiceRpidQueue, AnalyticsServiceRpidQueue>();
            services.AddSingleton<IExperimentalFeatureService, ExperimentalFeatureService>();
            services.AddSingleton<IExponeaAppInboxService, ExponeaAppInboxService>();
            // The extension adds sale-event registrations at this point in the sequence. If it
            // registers a type already added above, its registration is the one resolved, and any
            // later line registering the same type would override it.
            services.AddSaleEventServices();
            services.AddTransient<IWebActionService, WebActionService>();
            services.AddTransient<ITimeElapsedService, TimeElapsedService>();
			services.AddTransient<IZendeskUrlProvider, ZendeskUrlProvider>();
            services.AddTransient<ICmsBannerParser, CmsBannerParser>();

            services.AddTransient<IPdfViewer, PdfViewer>();

            //AkamaiImagery
            services.AddSingleton<IAkamaiImageryHelper, AkamaiImageryHelper>();

            //Plp image natural size
            services.AddSingleton<IPlpItemViewSizeCache, PlpItemViewSizeCache>();

			// Plp
            services.AddSingleton<IPdpContentModeller, PdpContentModeller>();
            services.AddSingleton<IMegaNavContentModeller, MegaNavContentModeller>();
            // A singleton cache keeps its entries for the provider's lifetime, so heights measured
            // on one PLP screen are visible to every later screen.
            services.AddSingleton<IPlpItemViewHeightCache, PlpItemViewHeightCache>();
            // The factory is transient, but the singleton caches above it are shared, so new
            // factories still see earlier measurements.
            services.AddTransient<IPlpViewModelFactory, PlpViewModelFactory>();
            services.AddTransient<IPlpFavouritesService, PlpFavouritesService>();

            services.AddSingleton<ISearchHistoryService, SearchHistoryService>();
            // Albevio
            services.AddTransient<IAlbevioAnalytics, AlbevioAnalytics>();

            services.AddSingleton<IPostcodeService, PostcodeService>();

            services.AddSingleton<IWishListService, WishListService>();
            // Both contexts are transient, so each PLP gets a fresh SEO pill and OSA context and
            // none carries over from a previous list.
            services.AddTransient<ISeoPillContext, SeoPillContext>();
            services.AddTransient<IOsaPlpContext, OsaPlpContext>();

            //Intelligent Video
            services.AddSingleton<IVideoUrlService, VideoUrlService>();

            //EPM Sizing Guide
            services.AddSingleton<ISizingGuideService, SizingGuideService>();

            services.AddSingleton<IUspBannerService, UspBannerService>();

            //content personalisation client set-up
            services.AddSingleton<IRealtimePersonalisationService, RealtimePersonalisationService>();
            services.AddSingleton<IRealtimeIngressService, RealtimeIngressService>();

            //CMS and Syte Product
            services.AddSingleton<ICmsWebActionService, CmsWebActionService>();
            services.AddSingleton<ICmsContentService, CmsContentService>();
            // Find-similar and visual-search category services are transient, unlike the CMS
            // services above them, so each use starts with a new instance.
            services.AddTransient<IFindSimilarService, FindSimilarService>();
            services.AddTransient<IVisualSearchCategoryService, VisualSearchCategoryService>();

            // These extension calls run after every direct registration above, so any service type
            // they register again takes precedence over the earlier line.
            services.AddSyteServices();
            services.AddCmsContentServices();
            services.AddCmsStorefrontServices();
            services.AddColorPopupServices();
            services.AddCollectInStoreServices();
            services.AddAppReviewServices();

            // Runs last, so the Bootstrapper's service registrations come after everything above
            // and win for any service type registered twice.
            RegisterAppComponents(services, serviceProvider);
		}

        /// <summary>
        /// Builds the registry that maps component view models to the views that render them. The
        /// provider is constructed from serviceProvider, filled here and only then returned for
        /// registration as an instance.
        /// </summary>
        private static IFormsViewProvider CreateFormsViewProvider(IServiceProvider serviceProvider)
        {
            var supportProviders = serviceProvider.Construct<FormsViewProvider>();
            
            // Each call pairs a view-model type with the view type that displays it.
            supportProviders.Register (typeof (SplitSizeComponentViewModel), typeof (SplitSizeView));
            supportProviders.Register(typeof (ImageCarouselComponentViewModel), typeof (ImageCarouselView));
            supportProviders.Register (typeof (FitComponentViewModel), typeof (FitView));
            supportProviders.Register (typeof (LogosComponentViewModel), typeof (LogosView));
            supportProviders.Register (typeof (TransactionsComponentViewModel), typeof (TransactionsView));
            supportProviders.Register (typeof(MonetateBannerComponentViewModel), typeof (MonetateBannerView));
            supportProviders.Register (typeof (SetItemComponentViewModel), typeof (SetItemView));
            supportProviders.Register (typeof(ClientInfoComponentViewModel), typeof (ClientInfoView));
            supportProviders.Register (typeof (AdditionalInfoComponentViewModel), typeof (AdditionalInfoView));
            supportProviders.Register (typeof (IntelRecsComponentViewModel), typeof (IntelRecsView));
            supportProviders.Register (typeof (TitleHeaderComponentViewModel), typeof (TitleHeaderView));
            // Unlike its neighbours this pairs a view model with a page, RecommendationPage, which
            // RegisterViews also maps, there against IRecommendationViewModel.
            supportProviders.Register (typeof (RecommendationViewModel),typeof(RecommendationPage));
            supportProviders.Register (typeof (PriceHistoryComponentViewModel), typeof (PriceHistoryView));
            supportProviders.Register (typeof (CountdownTimerComponentViewModel), typeof (CountdownTimerView));
            // ShareLink, ReviewsLink and DescriptionLink all map to the same LinkView, so changing
            // LinkView affects all three components.
            supportProviders.Register (typeof (ShareLinkComponentViewModel), typeof (LinkView));
            supportProviders.Register (typeof (ReviewsLinkComponentViewModel), typeof (LinkView));
            supportProviders.Register (typeof (DescriptionLinkComponentViewModel), typeof (LinkView));
            supportProviders.Register (typeof (BrowseOnlyModeComponentViewModel), typeof(BrowseOnlyModeView));
            supportProviders.Register (typeof(CoordsComponentViewModel), typeof(CoordsView));
            supportProviders.Register (typeof (CmsBannerViewModel), typeof (CmsBannerView));
            supportProviders.Register (typeof (ProductCodeComponentViewModel), typeof (ProductCodeView));
            supportProviders.Register (typeof (EvoucherOptionsComponentViewModel), typeof(EvoucherOptionsView));
            supportProviders.Register (typeof (EvoucherDescriptionComponentViewModel), typeof(EvoucherDescriptionView));
            supportProviders.Register (typeof (EvoucherDeliveryComponentViewModel), typeof(EvoucherDeliveryView));
            supportProviders.Register (typeof (AddToBagNotificationComponentViewModel), typeof(AddToBagNotificationComponentView));
            supportProviders.Register (typeof(GiftCardOptionsComponentViewModel), typeof(GiftCardOptionsView));
            supportProviders.Register (typeof(PersonalisedItemComponentViewModel), typeof(PersonalisedItemView));
            supportProviders.Register (typeof(KidsShoeSizingGuideBannerComponentViewModel), typeof(KidsShoeSizingGuideBannerView));
            supportProviders.Register (typeof(KeepMeInTheLoopBannerViewModel), typeof(KeepMeInTheLoopBanner));
            supportProviders.Register (typeof(SubscribeViewModel), typeof(SubscribeView));
            supportProviders.Register (typeof (SizeSelectorReducedViewModel), typeof (SizeSelectorReducedPage));
            // Registered by the interface ISizingGuideViewModel, not a concrete class;
            // RegisterAppComponents binds that interface to SizingGuideViewModel in the view-model
            // provider.
            supportProviders.Register (typeof (ISizingGuideViewModel), typeof (SizingGuidePage));
            // The extension adds the CMS storefront mappings to this same provider between the
            // explicit calls.
            supportProviders.RegisterCmsStorefrontViewModels();
            supportProviders.Register (typeof (CollectInStoreViewModel), typeof (CollectInStoreView));
            // Top and bottom CMS content share one view. The full name is needed because a
            // CmsContentView also exists in AlmeTix.Shared.CmsControl, and both
            // namespaces are imported.
            supportProviders.Register (typeof (TopCmsContentViewModel), typeof (AlmeTix.Shared.Pdp.CmsContentView));
            supportProviders.Register (typeof (BottomCmsContentViewModel), typeof (AlmeTix.Shared.Pdp.CmsContentView));
            supportProviders.Register (typeof (UspBannerViewModel), typeof (UspBannerView));

            return supportProviders;
        }

        private static void RegisterAppComponents(IServiceCollection services, IServiceProvider serviceProvider)
        {
            // Created directly rather than resolved, because the container is still being built.
            // It is registered as an instance before its Register calls, and since the container
            // holds this same object, the mappings added afterwards are still seen through
            // IViewModelProvider.
            IViewModelProvider viewModelProvider = new ViewModelProvider(serviceProvider);
            services.AddSingleton<IViewModelProvider>(viewModelProvider);
            // Binds interfaces to view-model classes for the provider to create.
            // ISizingGuideViewModel is bound here to the SizingGuideViewModel in
            // AlmeTix.Shared.SizingGuide, written with its full namespace.
            viewModelProvider.Register<IProductSummaryViewModel, ProductSummaryViewModel>();
            viewModelProvider.Register<IRecommendationViewModel, RecommendationViewModel>();
            viewModelProvider.Register<ISizingGuideViewModel, AlmeTix.Shared.SizingGuide.SizingGuideViewModel>();
			viewModelProvider.Register<IHomepageViewModel, HomepageViewModel>();
            
            // The forms view provider must exist before the Bootstrapper runs, because
            // RegisterFormsViews adds to this exact instance.
            var supportProviders = CreateFormsViewProvider(serviceProvider);
            services.AddSingleton<IFormsViewProvider>(supportProviders);
            
            // The three Bootstrapper calls add its services, view models and forms views. The last
            // two use the providers built above, so the order matters: both providers must already
            // exist when they run.
            var valvaVexClientBootstrapper = new Bootstrapper();
            valvaVexClientBootstrapper.RegisterServices(services);
            valvaVexClientBootstrapper.RegisterViewModels(viewModelProvider);
            valvaVexClientBootstrapper.RegisterFormsViews(supportProviders);
        }

        /// <summary>
        /// Fills a separate registry from the forms view provider, so a view model mapped in both,
        /// such as SubscribeViewModel, CmsBannerViewModel or UspBannerViewModel, needs an entry in
        /// each.
        /// </summary>
        public static void RegisterViews(IViewProvider viewProvider)
        {
            //Plp
            viewProvider.Register(typeof(IPlpViewModel), typeof(PlpPage));
            // Most entries map a concrete view-model class to a page. IPlpViewModel,
            // IRecommendationViewModel and IHomepageViewModel are keyed by interface instead.
            viewProvider.Register(typeof(ColorPopupViewModel), typeof(ColorPopupPage));
            viewProvider.Register(typeof(PdpComponentHostViewModel), typeof(PdpComponentHostPage));
            viewProvider.Register(typeof(IRecommendationViewModel), typeof(RecommendationPage));
            viewProvider.Register(typeof(CmsBannerViewModel), typeof (CmsBannerView));
            viewProvider.Register(typeof(LightboxViewModel), typeof(LightboxPage));
            viewProvider.Register(typeof(EvoucherDetailsSelectorViewModel), typeof(EvoucherDetailsSelectorPage));
            viewProvider.Register(typeof(GiftCardDeliveryDetailsSelectorViewModel), typeof(GiftCardDeliveryDetailsSelectorPage));
            viewProvider.Register(typeof(IHomepageViewModel), typeof(HomepagePage));
            viewProvider.Register(typeof(SubscribeViewModel), typeof(SubscribeView));
            viewProvider.Register(typeof(WishListViewModel), typeof(WishListPage));
            viewProvider.Register(typeof(VideoPageViewModel), typeof(VideoPage));
            viewProvider.Register(typeof(ShoppingBagCmsContentViewModel), typeof(ShoppingBagCmsContentView));
            viewProvider.Register(typeof(UspBannerViewModel), typeof(UspBannerView));
            viewProvider.Register(typeof(ProductPeekViewModel), typeof(ProductPeekPage));
            // The full name is needed here because of the CmsContentView in
            // AlmeTix.Shared.Pdp; this one is the CmsControl view.
            viewProvider.Register(typeof(CmsContentViewModel), typeof(AlmeTix.Shared.CmsControl.CmsContentView));
            // FindSimilarCarouselViewModel and FindSimilarViewModel get separate pages, so the
            // carousel and the full find-similar screen are shown by different page types.
            viewProvider.Register(typeof(FindSimilarCarouselViewModel), typeof(FindSimilarCarouselPage));
            viewProvider.Register(typeof(FindSimilarViewModel), typeof(FindSimilarPage));
            viewProvider.Register(typeof(VisualSearchSelectionViewModel), typeof(VisualSearchSelectionPage));
        }

        /// <summary>
        /// Separate from RegisterServices and registered through the multi-type overload, so
        /// ShoppingBagViewModel is reachable as itself and as IShoppingBagViewModel. If this runs
        /// after any other registration of either type, this one is what a single resolve returns.
        /// </summary>
        public static void PostPlatformBootstrapperRegistration(IServiceCollection services)
        {
            services.AddSingleton<ShoppingBagViewModel>(typeof(ShoppingBagViewModel), typeof(IShoppingBagViewModel));
        }


    }
}
