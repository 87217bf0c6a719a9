/*
 * Names feature switches as string constants, so each switch is checked by a fixed key rather than
 * a typed literal. Most values repeat their constant names, but several are lower-case and one
 * differs in wording, so the value, not the name, is the key. As const fields they are copied into
 * callers at build time, and a changed value takes effect only once those callers are rebuilt. The
 * class also keeps ExclusionFeatures, an empty read-only list marked obsolete, whose summary sends
 * new switches to the inclusion constants instead.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Constants
{
    /// <summary>
    ///    To be used in place of strings that represent feature switches
    /// </summary>
    public static class FeatureConstants
    {
        // Current Features
        public const string BranchIODeepLinkSharing = "BranchIODeepLinkSharing";

        public const string SavedForLater = "SavedForLater";

        public const string HardSignOut = "HardSignOut";

        public const string NotifyMe = "NotifyMe";

        public const string SearchBanners = "SearchBanners";

        /// <summary>
        /// Other classes in this namespace also have Favourites, BarcodeScanner or StoreLocator
        /// members that hold other values, so each has to be reached through its own class name.
        /// </summary>
        public const string Favourites = "Favourites";

        public const string CheckOut = "CheckOut";

        public const string OrderTracking = "OrderTracking";

        public const string BrariTra = "BrariTra";

        public const string StoreLocator = "StoreLocator";

        public const string Personalisation = "Personalisation";

        /// <summary>
        /// The four sizing-guide switches are separate keys, and nothing in this class links them
        /// or makes them exclusive.
        /// </summary>
        public const string NewSizingGuide = "NewSizingGuide";

        public const string LegacySizingGuide = "LegacySizingGuide";

        public const string EnhancedSizingGuide = "EnhancedSizingGuide";

        public const string SizingGuideService = "SizingGuideService";

        public const string MonetateBanners = "MonetateBanners";

        public const string CountDownTimers = "CountDownTimers";

        /// <summary>
        /// Inside this class the simple name CMSWebView means this constant, not the CMSWebView
        /// class in the same namespace, which then has to be written with its namespace.
        /// </summary>
        public const string CMSWebView = "CMSWebView";
        
        public const string RemoveNewRegAccount = "RemoveNewRegAccount";

        public const string AutoSearchSuggestions = "AutoSearchSuggestions";

        public const string NewInHeader = "NewInHeader";

        public const string OnScreenAdvertising = "OnScreenAdvertising";

        public const string EnrichedSearchAutoComplete = "EnrichedSearchAutoComplete";

        public const string BarcodeScanner = "BarcodeScanner";

        public const string CMSStorefronts = "CMSStorefronts";

        public const string MissionLinks = "MissionLinks";

        public const string EnhancedPLP = "EnhancedPLP";

        public const string HomepageCMSPersonalisation = "HomepageCMSPersonalisation";

        public const string IntelRecsRibbons = "IntelRecsRibbons";

        public const string BrandsDirectory = "BrandsDirectory";

        public const string KeepMeInTheLoop = "KeepMeInTheLoop";

        public const string AndroidTabBar = "AndroidTabBar";

        public const string CustomAnimations = "CustomAnimations";

        public const string Albevio = "Albevio";

        public const string AlbevioSquareIcons = "AlbevioSquareIcons";

        public const string EnforceRemovalOfAppDomain = "EnforceRemovalOfAppDomain";

        public const string EnforceRemovalOfCMSAppDomain = "EnforceRemovalOfCMSAppDomain";

        public const string OfflineFavourites = "OfflineFavourites";

        public const string NewMenuLayout = "NewMenuLayout";

        /// <summary>
        /// The value is all lower-case although the name is not.
        /// </summary>
        public const string ImageManager = "imagemanager";

        public const string OsaPlp = "OsaPlp";

        public const string PromotionalCode = "PromotionalCode";

        public const string SideAdd2Bag = "SideAdd2Bag";

        public const string AndroidPdpForceSizeDropdown = "AndroidPdpForceSizeDropdown";

        public const string EnhancedPdp = "EnhancedPdp";

        public const string ZendeskHelpPage = "ZendeskHelpPage";

        public const string PersonalisedNavigation = "PersonalisedNavigation";

        public const string EnhancedPdpDescription = "EnhancedPdpDescription";

        public const string EnhancedPdpCoords = "EnhancedPdpCoords";

        public const string EnhancedPdpDebug = "EnhancedPdpDebug";

        public const string EpmCatalogueNavigation = "EpmCatalogueNavigation";

        public const string EpmCataloguePdp = "EpmCataloguePdp";

        /// <summary>
        /// EpmCataloguePdpV2Response is a key of its own, separate from EpmCataloguePdp.
        /// </summary>
        public const string EpmCataloguePdpV2Response = "EpmCataloguePdpV2Response";

        public const string EpmCatalogueSearch = "EpmCatalogueSearch";

        public const string EpmReviewService = "EpmReviewService";

        public const string Evouchers = "Evouchers";

        public const string FreeTypeSearchStoreFront = "FreeTypeSearchStoreFront";

        /// <summary>
        /// Preferences.KeepMeLoggedIn holds the same string, so this switch name and that stored
        /// preference key are equal text.
        /// </summary>
        public const string KeepMeLoggedIn = "KeepMeLoggedIn";

        public const string OsaBannerHomepage = "OsaBannerHomepage";

        public const string GlobalPromotions = "GlobalPromotions";

        public const string EnhancedPdpPersonalisedItems = "EnhancedPdpPersonalisedItems";

        public const string TestGlobalPromotion = "TestGlobalPromotion";

        public const string PdpPinchToLaunchSuperZoom = "PdpPinchToLaunchSuperZoom";

        public const string PlpLongPressToProductPeek = "PlpLongPressToProductPeek";

        public const string ProductPeekFindSimilar = "ProductPeekFindSimilar";

        public const string Auth0 = "Auth0";

        public const string SaleEventService = "SaleEventService";

        public const string SaleEventWishList = "SaleEventWishList";

        /// <summary>
        /// ForceActiveEvent and ForceActiveSlot are keys separate from SaleEventService itself, and
        /// this class sets no order or dependency between them.
        /// </summary>
        public const string SaleEventServiceForceActiveEvent = "SaleEventServiceForceActiveEvent";

        public const string SaleEventServiceForceActiveSlot = "SaleEventServiceForceActiveSlot";

        public const string SaleEventNavPositionLast = "SaleEventNavPositionLast";

        public const string SubscribeToNewsletter = "SubscribeToNewsletter";

        public const string NativeHomepage = "NativeHomepage";

        public const string HomepageVariant = "HomepageVariant";

        public const string Flowers = "Flowers";

        public const string PreventFavouritesOnboardingAlert = "PreventFavouritesOnboardingAlert";

        public const string GiftCards = "GiftCards";

        public const string PdpDetailedSearchDescription = "PdpDetailedSearchDescription";

        public const string SecondaryPersonalisedNavigation = "SecondaryPersonalisedNavigation";

        public const string PdpTitleLink = "PdpTitleLink";

        public const string PdpColorPopup = "PdpColorPopup";

        public const string Geofencing = "Geofencing";

        public const string PdpVideo = "PdpVideo";

        public const string CollectInStore = "CollectInStore";

        public const string EpmStockService = "EpmStockService";

        public const string PlpSeoPillTiles = "PlpSeoPillTiles";

        /// <summary>
        /// From here on several values are lower-case words run together, such as
        /// ordercompletepushnotifications, and they match their names only when case is ignored.
        /// </summary>
        public const string OrderCompletePushNotifications = "ordercompletepushnotifications";

        public const string PushNotificationsSetting = "pushnotificationssetting";

        /// <summary>
        /// PdpCmsContentBannerBottomPosition extends this key's text, but the two are distinct
        /// strings and nothing here ties one to the other.
        /// </summary>
        public const string PdpCmsContentBanner = "PdpCmsContentBanner";

        public const string PdpCmsContentBannerBottomPosition = "PdpCmsContentBannerBottomPosition";

        public const string Smartling = "Smartling";

        public const string StoreLocatorStorefront = "storelocatorstorefront";

        public const string AppInbox = "appinbox";

        public const string AppInboxIconIndicator = "appinboxiconindicator";

        public const string ApplePayExpress = "applepayexpress";

        public const string PdpSplitSizes = "pdpsplitsizes";

        /// <summary>
        /// NextAds keeps its name's casing, while its neighbours are lower-case.
        /// </summary>
        public const string NextAds = "NextAds";

        /// <summary>
        /// The value "brapassport" shares no wording with the constant name, so a search for the
        /// name will not turn up the value.
        /// </summary>
        public const string LingeriePassport = "brapassport";

        public const string GlobalUspBanner = "GlobalUspBanner";

        public const string RealtimePersonalisationMasId = "realtimepersonalisationmasid";

        public const string RealtimeIngressEventTracking = "realtimeingresseventtracking";

        public const string RealtimePersonalisationMasIdUpdateAlert = "realtimepersonalisationmasidupdatealert";

        /// <summary>
        /// The attribute makes each reference to EnrichedStockText raise an obsolete warning, which
        /// makes its remaining uses easy to find.
        /// </summary>
        [Obsolete("Temporary feature. Remove when possible.")]
        public const string EnrichedStockText = "enrichedstocktext";

        /// <summary>
        /// nameof yields "PdpKidsShoeSizingGuideBanner", so renaming the constant also changes the
        /// switch key.
        /// </summary>
        public const string PdpKidsShoeSizingGuideBanner = nameof(PdpKidsShoeSizingGuideBanner);

        /// <summary>
        /// This value is lower-case again; from PdpCarouselFindSimilar to the end, every value
        /// matches its constant name exactly.
        /// </summary>
        public const string CmsLaunchDarklyDomain = "cmslaunchdarklydomain";

        public const string PdpCarouselFindSimilar = "PdpCarouselFindSimilar";

        public const string PdpIntelRecsFindSimilar = "PdpIntelRecsFindSimilar";

        public const string SizeSelectorOutOfStockFindSimilar = "SizeSelectorOutOfStockFindSimilar";

        public const string VisualSearch = "VisualSearch";

        public const string SyteEventTracking = "SyteEventTracking";

        public const string OverrideForcedContingency = "OverrideForcedContingency";

        public const string PdpStackedIntelRecs = "PdpStackedIntelRecs";

        public const string VipPreview = "VipPreview";

        public const string HazardousIngredients = "HazardousIngredients";

        public const string EpmPlp = "EpmPlp";

        public const string EpmPlpLegacyProductSummary = "EpmPlpLegacyProductSummary";

        public const string EpmSearchUseIndividualSummaryCalls = "EpmSearchUseIndividualSummaryCalls";

        public const string SaleClearanceFullPdp = "SaleClearanceFullPdp";

        /// <summary>
        /// Please add new inclusion features below and not to exclusion features
        /// </summary>
        [Obsolete("Migrate all features to inclusion features")]
        public static readonly IReadOnlyList<string> ExclusionFeatures = new List<string>();
    }
}
