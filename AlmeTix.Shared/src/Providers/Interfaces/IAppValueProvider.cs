using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;

namespace AlmeTix.Shared.Providers.Interfaces
{
    /// <summary>
    /// Per-brand settings contract. Every property is get-only, so consumers read values through
    /// this interface but cannot set them.
    /// </summary>
    public interface IAppValueProvider
    {
        string AccountPortalJSInterfaceName { get; }

        /// <summary>
        /// Determines if the Akamai Sensor Data header should not be sent
        /// For some reason, doing so and sending the header at the same time is forbidden
        /// </summary>
        bool AkamaiExcludeSensorDataHeader { get; }

        string AkamaiImageBaseUrl { get; }

        string AppleAppStoreId { get; }

        int BagSaveForLaterHeaderHeight { get; }

        CmsBannerConfiguration BannerConfiguration { get; }

        /// <summary>
        /// A read-only list view: callers cannot add or remove entries through this type.
        /// </summary>
        IReadOnlyList<string> BrowserModeLinksUnsupportedUrls { get; }

        /// <summary>
        /// Used to customise the delay (in ms) when presenting the Biometric authentication dialog (iOS only).
        /// </summary>
        /// <remarks>
        /// Some brands have a black status bar that appears when showing the authentication dialog, even though the dialog has finished with and the status bar is now hidden.
        ///
        /// See ADO tasks #454065, #454093, #455378, #455379, #455502, #452829
        /// and https://developer.apple.com/forums/thread/683828
        /// </remarks>
        int BiometricDelay { get; }

        string ClientInfoContentDefault { get; }

        string ClientName { get; }

        string CmsClientName { get; }

        bool CookieMessageHasRoundedCorners { get; }

        string CoremediaDomainUrl { get; }

        string CoremediaTokenName { get; }

        string CoremediaTokenValue { get; }

        IReadOnlyList<string> ConfiguarablePdpDeptCat { get; }

        string RealmName { get; }

        /// <summary>
        /// Determines whether to show the divider line at the bottom of the Country Selector cell
        /// </summary>
        bool CountrySelectorShouldShowDivider { get; }

        /// <summary>
        /// Identifies the default image asset name to use as the Country Selector check icon on products that don't have specific requirements
        /// </summary>
        string CountrySelectorCheckIconName { get; }

        ContingencyConfig ContingencyConfig { get; }

        ContingencyConfig FullOutageContingencyConfig { get; }

        bool DisplayPdpStyleWith { get; }

        // We don't want to hide the Coords Tab when item is out of stock, but the underlying code is deep
        bool DisplayOutOfStockCoordTab { get; }

        bool EnablePremiumProductsAsNormal { get; }

        int EnrichedSearchMaxRecommendations { get; }

        int EnrichedSearchMaxSuggestionsToShow { get; }

        EnrichedFiltersResponse EnrichedPlpFiltering { get; }

        string EpmImageRatioPrefix { get; }

        int EpmSearchResultsDefaultPageSize { get; }

        int EpmSearchProductLoadBatchSize { get; }

        string EpmServicesBaseUrl { get; }

        int EsacSearchButtonBottomConstraint { get; }

        bool EvoucherAddToBagOnOptionSelections { get; }

        /// <summary>
        /// The string for TradeDoubler to look for in the Check URL to hide the Promo Code Field
        /// </summary>
        string EvoucherCheckUrlContainsString { get; }

        string EvoucherCmsPageId { get; }

        /// <summary>
        /// The number of days from today that a voucher can NOT be delivered in
        /// </summary>
        int EvoucherDeliveryDateLimitFromTodayInDays { get; }

        IReadOnlyList<string> EvoucherPublicationCodes { get; }

        string FallbackApiUrl { get; }

        bool FavouritesNavIconVisible { get; }

        float FavouritesCellHeight { get; }

        float FavouritesSignInNotificationCellHeight { get; }

        float FavouritesExceedNotificationCellHeight { get; }

        float FavouritesRemoveNotificationCellHeight { get; }

        IReadOnlyList<string> FeaturesForcedActive { get; }

        string FlowersCustomGatewayUrl { get; }

        // PDP find similar product configurations
        IReadOnlyList<string> FindSimilarExcludedCategories { get; }

        string FindSimilarBaseImageUrl { get; }

        IReadOnlyList<string> FindSimilarSupportedDepartments { get; }

        ForceOrientation ForceSupportedOrientations { get; }

        bool FormatNavigationImageUrls { get; }

        string GiftCardCheckUrlContainsString { get; }

        /// <summary>
        /// The number of days from today that a gift card can NOT be delivered in
        /// </summary>
        int GiftCardDeliveryDateLimitFromTodayInDays { get; }

        // Determines if we should hide the navigation bar separator
        // Used mostly when background is white so we can blend nicely
        bool HideNavigationBarSeparator { get; }

        double ImageAspectRatio { get; }

        string IngredientsAndSafeUseLink { get; }

        bool IntelRecsHeadingForceTitleCase { get; }

        int IosPopoverMenuItemHeaderHeight { get; }

        int IosSizeGuideBulletPointMinimumHeight { get; }

        bool IsBrandedMarkdownSupported { get; }

        /// <summary>
        /// Determines whether to make the Wedding Items (Special Offers) tappable
        /// and take the customer to an area where all similar items can be viewed.
        ///
        /// For more info, please see ADO PBI #417657
        /// </summary>
        bool IsSpecialOfferSupported { get; }

        string KeepMeInTheLoopImagePath { get; }

        /// <summary>
        /// Lingerie Pass Configuration
        ///
        /// Configuration of Lingerie Pass brand features such as
        /// Pass Type & Invites. This is used to display the Lingerie
        /// Pass and determines activities such as.
        ///
        /// - The appropriate type of 'Private Site' to show based on user site
        /// - If User Site has been invited
        /// </summary>
        LingeriePassConfig LingeriePassConfigResponse { get; }

        /// <summary>
        /// The maximum number of messages a Customer can have in their inbox. If their total goes above this, the oldest
        /// messages will be deleted from the store.
        /// </summary>
        /// <remarks>
        /// This is predominantly a performance counter, to avoid a user filling up the local cache with too many messages, which will
        /// negatively impact performance of the app.
        /// </remarks>
        int MaxAllowedInboxMessages { get; }

        /// <summary>
        /// The maximum number of total times a redirect URL should attempt redirecting before giving up
        /// </summary>
        int MaxAllowedRedirects { get; }

        double MissionBlockImageHeightRatio { get; }

        // Specific Gateway used for M2M values (SOFAS PMP PDP). Not compatible with personalisation, only products which DON'T require personalParam for "Buy Again"
        string M2MCurtainsAndBlindsCustomGatewayUrl { get; }

        bool NavCellShouldHaveMinWidth { get; }

        float NmlCategoryHeight { get; }

        int NmlMissionImagesPerRowCount { get; }

        double NmlMissionsImageRatio { get; }

        // same as TableView's separatorInset
        double NmlSeparatorInset { get; }

        float NmlDepartmentHeight { get; }

        /// <summary>
        /// Dimension ratio (w x h) per Navigation Design:
        ///
        /// 750 x 44
        /// 500 x 30
        /// </summary>
        float OnboardingBannerImageAspectHeight { get; }

        int OnboardingDelayInDays { get; }

        bool OrderTrackingHeaderIconEnabled { get; }

        // Specific Gateway used for Personalised Gifts. Compatiable with personalisation.
        string PersonalisedGiftsCustomGatewayUrl { get; }

        // PG Realtime API URL for FFF Browser Upload.
        string PersonalisedGiftsRealTimeUrl { get; }

        IReadOnlyList<DescriptionField> PdpAdditionalInfoFields { get; }

        bool PdpAddToBagHasFavouriteButton { get; }

        // Determines if the PDP's AddToBag total price label is displayed or not.
        bool PdpAddToBagHasPrice { get; }

        // Determines the duration time in milliseconds for which the 'AddToFavourite or 'Added to bag' operation notification is displayed.
        int PdpAddToBagNotificationDuration { get; }

        // Depending on brand, the message shown when trying to add an splash iOS12 item option
        bool PdpAddToBagShowsCurrentlyUnavailableForOutOfStockColors { get; }

        // Allows a brand to decide how they want the AddToBag OptionLabel to appear when an active
        // variant option is out of stock. Some brands want the label from the previous variant
        // option choice to remain, i.e. with more variants the options may reset later on.
        // Other brands want the option to become disabled and reset when any new
        // option set is chosen.
        bool PdpAddToBagUnavailableActiveOptionDisable { get; }

        // HTML Rendering controls

        /// <summary>
        /// Font Size option for HTML Rendered PDP text.
        /// </summary>
        int PdpClientInfoHtmlFontSize { get; }

        /// <summary>
        /// Text Transform display option for HTML Rendered PDP text.
        /// </summary>
        string PdpClientInfoHtmlTextTransform { get; }

        /// <summary>
        /// Default dot not selected asset name used for the coordination collection view when no
        /// individual asset has been configured for the indicator.
        /// </summary>
        string PDPCollectionViewDotNotSelectedImageName { get; }

        /// <summary>
        /// Default dot selected asset name used for the coordination collection view when no
        /// individual asset has been configured for the indicator.
        /// </summary>
        string PDPCollectionViewDotSelectedImageName { get; }

        /// <summary>
        /// Specified PDP color chip count.
        /// </summary>
        int PdpColorChipCount { get; }

        /// <summary>
        /// The corner radius for the PDP Coords Tab text container view.
        /// </summary>
        float PdpCoordsTabCornerRadius { get; }

        /// <summary>
        /// The height of the 'Currently Viewing' tab indicator strip in the PDP coordinates
        /// controller (in whichever color the brand would like to use), this will round the top
        /// corners of the PDP coordinates text containers (again, in whichever color) and leave the
        /// bottom corners squared.
        ///
        /// CoordsTabIndicatorHeight= '0' should= square on all sides, CoordsTabIndicatorHeight= '4'
        /// rounded on top, square on bottom.
        /// </summary>
        float PdpCoordsTabIndicatorHeight { get; }

        double PdpDescriptionCollapsedHeightLineCount { get; }

        IReadOnlyList<DescriptionField> PdpDescriptionFields { get; }

        /// <summary>
        /// Determines whether promotional price should show the currency code (for tabbed navigation platform)
        /// </summary>
        bool PdpDiscountedPriceShowsCurrencyCode { get; }

        /// <summary>
        /// Determines whether promotional price should show a prefix or not (for tabbed navigation platform)
        /// </summary>
        bool PDPDiscountedPriceShowsTextPrefix { get; }

        /// <summary>
        /// Used for PdpProductViewModel Component Configuration - Evouchers
        /// </summary>
        IReadOnlyList<Type> PdpEvouchersViewModelComponents { get; }

        /// <summary>
        /// Used for PdpProductViewModel Component Configuration - GiftCards
        /// </summary>
        IReadOnlyList<Type> PdpGiftCardsViewModelComponents { get; }

        bool PdpHasEnhancedDescriptionComposition { get; }

        bool PdpHasEnhancedDescriptionSizes { get; }

        bool PdpHasEnhancedDescriptionTermsAndConditions { get; }

        bool PdpHasEnhancedDescriptionWashingInstructions { get; }

        bool PdpHasPriceHistory { get; }

        /// <summary>
        /// ProductPeekLayout reads ImageCarouselConfig.ImageAspectRatio as width divided by height.
        /// For example, 0.75 gives a 300-wide image a height of 400.
        /// </summary>
        ImageCarouselConfig PdpImageCarouselViewConfig { get; }

        int PdpMaximumColorChipCount { get; }

        int PdpMaximumFitChipCount { get; }

        /// <summary>
        /// Determines whether regular price should show a prefix or not (for tabbed navigation platform)
        /// </summary>
        bool PDPNowPriceShowsTextPrefix { get; }

        double PdpPersonalisedItemInlineHeightAddition { get; }

        /// <summary>
        /// PDP Premium brands to present as a premium badge in the PLP when available.
        /// </summary>
        IReadOnlyDictionary<string, PremiumBrandDefinition> PdpPremiumBrands { get; }

        string PDPPriceHistoryPopupAllowedDirection { get; }

        bool PDPSelectedBandAndCupSizeShownInHeader { get; }

        /// <summary>
        /// The same Regex object is handed to every caller of this property, so any options it
        /// carries apply to all of them.
        /// </summary>
        Regex PdpSetItemRegex { get; }

        IReadOnlyList<Type> PdpSetItemViewModelComponents { get; }

        bool PdpShowDescriptionSizingInfo { get; }

        bool PDPShowSizeHeading { get; }

        /// <summary>
        /// Flag used by PDP Size and Price Presenters when needing to identify whether item stock levels to show the 'restock' delivery details or not.
        /// </summary>
        bool PdpShowStockDeliveryMessage { get; }

        /// <summary>
        /// Manages if item title is a smart link, and whether it is in-App or external
        /// </summary>
        PdpTitleLinkType PdpTitleLinkType { get; }

        IReadOnlyList<string> PdpIntelRecsFindSimilarRibbons { get; }

        IReadOnlyList<string> PdpStackedIntelRecs { get; }

        /// <summary>
        /// Used for PdpProductViewModel Component Configuration - SaleClearance
        /// </summary>
        IReadOnlyList<Type> PdpUKSaleClearanceViewModelComponents { get; }

        /// <summary>
        /// Used for the devault PdpProductViewModel Component Configuration.
        /// </summary>
        IReadOnlyList<Type> PdpViewModelComponents { get; }

        /// <summary>
        /// Used for PdpProductViewModel Component Configuration - Pdp With Set Items
        /// </summary>
        IReadOnlyList<Type> PdpWithSetItemsViewModelComponents { get; }

        string PlayStoreId { get; }

        /// <summary>
        /// Price and Saving Info batch size used when calling pricing & savings service for the PLP
        /// </summary>
        /// <remarks>
        /// There is a limit on the URL length that can be sent by these endpoints (Request-URI Too Long).
        /// If we exceed this limit, offers will not be returned.
        ///
        /// See CON-3034 & ADO #609502
        /// </remarks>
        int PlpProductSummariesBatchSize { get; }

        /// Algolia Search SDK item fetch batch size
        /// If our result page size is:
        /// a) less than this value, we use it for the initial page size
        /// b) more, we use this and iterate through all items in batches until we get a full result set
        int PlpSearchItemsBatchSize { get; }

        bool PlpShowVerticalScrollbar { get; }

        bool PlpShouldDisplayBackToTop { get; }

        /// <summary>
        /// Display SEO Pills Tile on the PLP. 0 will prevent displaying the tile
        /// </summary>
        int PlpSeoPillsTileFrequency { get; }

        /// <summary>
        /// Maximum number of appearances of the SEO Pills Tile. 0 will allow infinite appearances
        /// </summary>
        int PlpSeoPillsTileAppearances { get; }

        float ProductDescriptionHTMLLineHeight { get; }

        string ProductBaseImageUrl { get; }

        string ProductImageManagerBaseImageUrl { get; }

        string ProductSwatchBaseImageUrl { get; }

        string ProductThumbBaseImageUrl { get; }

        string ProductZoomBaseImageUrl { get; }

        bool QueueOnHomepage { get; }

        /// <summary>
        /// Only shows up on the SaleCategory passed from the SaleCategoryList
        /// </summary>
        bool QueueOnSalePage { get; }

        /// <summary>
        /// The waiting room's event id; empty when the brand has none.
        /// </summary>
        string SyriLorEventId { get; }

        int QuickFilterPillsHeaderViewHeight { get; }

        string RealtimeIngressBaseApiUrl { get; }

        string RealtimePersonalisationBaseApiUrl { get; }

        /// <summary>
        /// Flag used when configuring list/grid view buttons.
        /// If TRUE, this will prevent the PLP from loading an individual SOFAS PLP when a ListView button-tap triggers a new list load.
        /// </summary>
        bool RequiresDifferentSofaPlp { get; }

        /// <summary>
        /// Threshold of app purchases used to display an ask to the user for their feedback.
        /// </summary>
        int RequiredPurchasesToDisplayAppReview { get; }

        string SearchAltBaseImageUrl { get; }

        string SearchBaseImageUrl { get; }

        string SearchSofasBaseImageUrl { get; }

        string SearchSofasHiResBaseImageUrl { get; }

        string SearchHiResBaseImageUrl { get; }

        string SearchSwatchBaseImageUrl { get; }

        string SearchSofaSwatchBaseImageUrl { get; }

        IReadOnlyList<SBCInfoPages> SbcContentPages { get; }

        int SearchBarButtonSpacer { get; }

        int SettingsFeatureMessageTopMargin { get; }

        float ShoppingBagTextOffset { get; }

        int ShoppingBagPromoTextFieldRadius { get; }

        /// <summary>
        /// Determines whether or not Shopping Bag items should show a .00 estimated price
        /// on a priced item.
        /// </summary>
        bool ShouldDisplayBagItemZeroDecimals { get; }

        bool ShouldDisplayBarcodeScannerIconInSearchBar { get; }

        bool ShouldDisplayCameraIconInSearchBar { get; }

        bool ShouldDisplayCustomRecentSearchSeparator { get; }

        bool ShouldDisplayCustomRecentSearchHeaderSeparator { get; }

        bool ShouldDisplayCustomSuggestedSearchSeparator { get; }

        bool ShouldDisplayFavouriteIconForDiscountedItem { get; }

        bool ShouldDisplayIntelRecsItemDescription { get; }

        bool ShouldDisplayPLPSaleImage { get; }

        bool ShouldDisplayPrimaryNavImage { get; }

        /// <summary>
        /// Used to display custom margins for optional discaimer part of EpmProduct
        /// </summary>
        bool ShouldDisplaySavedItemDisclamerLabelMargins { get; }

        bool ShouldDisplaySavedForLaterBrandLabel { get; }

        bool ShouldDisplaySettingsBiometricsSeparatorLine { get; }

        bool ShouldDisplayStoreLocatorAllDetailedServices { get; }

        bool ShouldDisplayStoreLocatorButtonsAsDropdowns { get; }

        bool ShouldDisplayStoreLocatorCurrentdayStyle { get; }

        bool ShouldDisplayStoreLocatorDetailsHeader { get; }

        bool ShouldDisplayStoreLocatorStoreDistance { get; }

        bool ShouldDisplayStoreLocatorUnavailableServices { get; }

        bool ShouldDisplaySuperZoomTitle { get; }

        bool ShouldFilterOutOfStockItems { get; }

        bool ShouldHidePLPFilterImage { get; }

        bool ShouldUseLightFontForCTTermsStart { get; }

        /// <summary>
        /// Programmatically hides the brand label presented above the product title on the Offers
        /// section of the product details page
        /// </summary>
        bool ShowBrandLabelOnAddToBagPopup { get; }

        bool ShowBrandOnNotificationAlertBoxText { get; }

        bool ShowConfigurableQuickFilters { get; }

        bool ShowConfigurableQuickFilterImages { get; }

        bool ShowSizingGuideBrandLogo { get; }

        int SizingGuideRowHeight { get; }

        bool StatusBarHomeScreenDarkContent { get; }

        bool StatusBarSplashScreenDarkContent { get; }

        int StoreLocatorDetailsServiceCellHeight { get; }

        bool StoreLocatorListTypeButtonIsActive { get; }

        string AlbevioId { get; }

        /// <summary>
        /// Determines whether the NML Department image is to be masked to a circle or left as a square
        /// </summary>
        bool MakeNmlDepartmentImageCircular { get; }

        IReadOnlyList<string> UrlsToForceExternalNavigationFromWebView { get; }

        /// <summary>
        /// Flag that defaults to true, if you want to override set this to false within the App Value Provider
        ///
        /// This is for the Nov 2020 release, to enable features that are not ready, but wish to have this released
        /// with AppStore. This is basically a FEATURE FLAG to help with building during the releases.
        /// </summary>
        bool UseExperimentalFeatures { get; }

        /// <summary>
        /// Determines whether the links to images use high resolution images or low resolution image
        /// </summary>
        bool UseHighResImageryOnPLP { get; }

        /// <summary>
        /// HACK: This flag is in support of a temp fix in WebViewController.cs for EllaZa registration page validation issue when returning from terms and privacy links + inability to check the opt out (ADO Bugs: #272620 & #449868)
        /// </summary>
        [Obsolete("HACK: This flag is in support of a temp fix in WebViewController.cs for EllaZa registration page validation issue when returning from terms and privacy links + inability to check the opt out (ADO Bugs: #272620 & #449868)")]
        bool UseMyAccountRegistrationPageFix { get; }

        bool UseSaleClearancePage { get; }

        /// <summary>
        /// Indicator to determine whether to use the Storefront fallback image when a product has no associated image.
        /// </summary>
        bool UseSizingGuideStorefrontFallback { get; }

        bool UseTpProductDescriptions { get; }

        string UspBannerPageId { get; }

        IReadOnlyList<string> VisualSearchExcludeLabels { get; }

        /// <summary>
        /// Sale event lookup - cache age in minutes. Minimum 30.
        /// </summary>
        int SaleEventLookupCacheExpiryInMinutes { get; }

        string WebInterfaceName { get; }

        string ZendeskBaseUrl { get; }

        string ZendeskBaseUrlInternational { get; }

        /// <summary>
        /// NextAds will serve the pal ads uid for this brand
        /// </summary>
        string NextAdsMasIds { get; }

        /// <summary>
        /// NextAdsPageId Ads config
        /// </summary>
        NextAdsConfig NextAdsPageId { get; }

        /// <summary>
        /// The URL parts that mark the sale/clearance department, as the content configuration
        /// gives them.
        /// </summary>
        IReadOnlyList<string> NextUkSaleUrlIdentifiers =>
            (Ioc.Default.GetService(typeof(IClientSession)) as IClientSession)?.ContentConfig?.NextUkSaleUrlIdentifiers;

        /// <summary>
        /// The content delivery network's address from the app configuration.
        /// </summary>
        string CdnUrl => (Ioc.Default.GetService(typeof(IClientSession)) as IClientSession)?.AppConfig?.CdnUrl;

        string IMSearchBaseUrl { get; }

        string IMSearchHiResSuffix { get; }

        string IMSearchLowResSuffix { get; }

        /// <summary>
        /// These members are methods rather than properties, so an implementation may work out the
        /// value again on each call.
        /// </summary>
        float GetESACTitleTopMarginHeight();
        float GetESACTitleBottomMarginHeight();
        int GetFavouriteBrandNameHeight();
        int GetFavouriteRemoveButtonWidth();
        int GetFavouriteCellSeparatorInset();
        int GetFavouriteItemCodeTopSpace();
        int GetFavouritesErrorUpdatingDescriptionLabelHeight();
        int GetFavouritesEmptyTableViewCellTopSpacing();
        float GetPLPItemDetailHeight();
        float GetPLPSaleItemDetailHeight();
        float GetPLPSuitItemDetailHeight();
        float GetPLPSectionBreakHeight();
        int GetSavedForLaterBrandNameHeight();
        bool GetShouldApplySavedForLaterAttributedText();
        bool ShouldForceSavedForLaterHeaderTopSeparator();
        bool GetShouldDisplayCustomNMLSeparator();
        int GetSizingGuideColumnCountPerPage();
        float GetStoreDetailsTableViewCellHeight();
        int GetIntelRecsCellHeight();
        int GetIntelRecsImageHeight();
        int GetIntelRecsImageWidth();
        int GetIntelRecsRibbonHeight();

        /// <summary>
        /// Determines whether we have a share button on the PDP page or not.
        /// Always false, Do not change.
        /// </summary>
        bool PdpTitleHeaderViewHasShareButton => false;
    }
}
