/*
 * Compile-time constants shared by the Android code: header heights in pixels, a request code,
 * drawer icon names, a script added to CMS pages, fragment tags, and two lookup strings. Because
 * they are `const`, each value is copied into every caller when it is compiled, so changing one
 * only takes effect once those callers are rebuilt.
 */
namespace AlmeTix.Android.Constants
{
    public class General
    {
        #region Computed Heights
        /// <summary>
        /// Each height is a dp figure multiplied by 1.5 and cut to an int at compile time: 150 *
        /// 1.5 = 225 here.
        /// </summary>
        public const int PhonePortrait = ((int)(150 * 1.5));
        /// <summary>
        /// 90 * 1.5 = 135.
        /// </summary>
        public const int TabletPortrait = ((int)(90 * 1.5));
        /// <summary>
        /// A plain pixel count with no 1.5 multiplier, unlike the other three heights.
        /// </summary>
        public const int PhoneLandscape = 152;
        /// <summary>
        /// 120 * 1.5 = 180.
        /// </summary>
        public const int TabletLandscape = ((int)(120 * 1.5));
        #endregion Computed Heights

        /// <summary>
        /// The code that makes the push notifications request and the code that checks its result
        /// must compare against this one value.
        /// </summary>
        public const int PushNotificationsRequestCode = 11111;

        #region Nav Bar
        /// <summary>
        /// These icon names are kept as strings, so renaming one here has to match wherever the
        /// name is resolved.
        /// </summary>
        public const string NavigationDrawFavouriteNotificationIcon = "FavouriteNotification";
        public const string NavigationDrawFavouritesOutlineIcon = "FavouriteDrawerIcon";
        #endregion Nav Bar

        // The javascript that gets added to the CMS pages to determine when all the images have been downloaded and the CMS is completely downloaded
        #region CMS javascripts
        public const string CMSImageRenderingReadyScript =
            "<script>" +
            "(function()" +
            "{" +
            " let allImages = document.getElementsByTagName('img');" +
            " let lastImg = allImages[allImages.length - 1];" +
            " function imageLoaded()" +
            "{ " +
            "alert('cmsComplete'); " +
            "}" +
            "function imageFailed(){ alert('cmsError'); }" +
            "if (!lastImg || lastImg.complete){alert('cmsComplete');}" +
            "else{lastImg.addEventListener('load', imageLoaded);lastImg.addEventListener('error', imageFailed);}" +
            "})();" +
            "</script></body>";
        #endregion

        #region Branded Header Height Defaults
        /// <summary>
        /// Default 225
        /// (150dp * 1.5) = 225
        /// </summary>
        public const int BrandedHeaderHeightDefaults_PhonePortrait = (int)(150 * 1.5);
        /// <summary>
        /// Default 135
        /// (90dp * 1.5) = 135
        /// </summary>
        public const int BrandedHeaderHeightDefaults_TabletPortrait = (int)(90 * 1.5);
        /// <summary>
        /// Default 145 (actual px)
        /// </summary>
        public const int BrandedHeaderHeightDefaults_PhoneLandscape = 145;
        /// <summary>
        /// Default 180
        /// (120dp * 1.5) = 180
        /// </summary>
        public const int BrandedHeaderHeightDefaults_TabletLandscape = (int)(120 * 1.5);
        #endregion

        #region Fragment Tags
        /// <summary>
        /// Each tag is matched as an exact string when a fragment is looked up by tag, so two
        /// screens must never share a value, and changing a value loses any fragment already stored
        /// under the old one.
        /// </summary>
        public const string Home = "HomeFragment";
        public const string NavigationBar = "NavigationBarFragment";
        public const string BraritraCard = "BraritraCardFragment";
        public const string FavouritesPhone = "FavouritesPhoneFragment";
        public const string BarcodeScanner = "BarcodeScannerFragment";
        public const string BarcodeManualEntry = "BarcodeManualEntryFragment";
        public const string BarcodeRecentScans = "BarcodeRecentScansFragment";
        public const string BarcodeNotFound = "BarcodeNotFoundFragment";
        public const string SaleClearanceStoreFront = "SaleClearanceStoreFrontFragment";
        public const string SaleClearanceResults = "SaleClearanceResultsFragment";
        public const string AZBrands = "AZBrandsFragment";
        public const string SearchResults = "SearchResultsFragment";
        public const string MyAccount = "MyAccountFragment";
        /// <summary>
        /// Some tag values have no "Fragment" suffix; use each value exactly as written, because a
        /// lookup compares the whole string.
        /// </summary>
        public const string SBCProductPage = "SBCProductPage";
        public const string ProductPage = "ProductPage";
        public const string ProductPeekPage = "ProductPeekPage";
        public const string FormsProductPageContainer = "FormsProductPageContainer";
        public const string FormsProductPage = "FormsProductPage";
        /// <summary>
        /// The value starts with "FragmentTag", which the constant's name does not show.
        /// </summary>
        public const string SBCProductOptionsPage = "FragmentTagSBCProductOptionsPage";
        public const string SBCProductMoreInfoPage = "FragmentTagSBCProductMoreInfoPage";
        public const string ProductDescription = "ProductDescription";
        public const string ProductDetails = "ProductDetails";
        public const string ProductReviews = "ProductReviews";
        public const string CheckOut = "CheckOut";
        public const string StoreLocator = "StoreLocator";
        public const string Help = "HelpFragment";
        public const string HelpInternational = "HelpInternationalFragment";
        public const string PhoneSizingGuide = "PhoneSizingGuideFragment";
        public const string BraritraWebView = "BraritraWebViewFragment";
        public const string BraritraPin = "BraritraPinFragment";
        public const string BraritraExperian = "BraritraExperianFragment";
        public const string SelectCountryInfo = "SelectCountryInfoFragment";
        public const string ContingencyPhone = "ContingencyPhoneFragment";
        public const string KeywordSearch = "KeywordSearchFragment";
        public const string ProductImageZoom = "ProductImageZoomFragment";
        public const string SaleClearanceStoreFrontFilter = "SaleClearanceStoreFrontFilterFragment";
        /// <summary>
        /// This name keeps the "Fragment" suffix in the identifier as well as in the value, as do
        /// the two visual search tags below.
        /// </summary>
        public const string TabbedFiltersFragment = "TabbedFiltersFragment";
        public const string CmsStorefront = "CMSStorefrontFragment";
        public const string EvoucherDesignSelector = "EvoucherDesignSelectorFragment";
        public const string EvoucherDetails = "EvoucherDetailsFragment";
        public const string ColorSelector = "ProductColorSelectorFragment";
        public const string GiftCardDeliveryDetails = "GiftCardDeliveryDetailsFragment";
        public const string GiftCardDetails = "GiftCardDetailsFragment";
        public const string VideoPage = "VideoPageFragment";
        public const string FindSimilarPage = "FindSimilarFragment";
        public const string VisualSearchSelectionFragment = "VisualSearchSelectionFragment";
        public const string VisualSearchResultsFragment = "VisualSearchResultsFragment";
        #endregion

        /// <summary>
        /// A lowercase key string; any code that stores or reads it must use this exact spelling.
        /// </summary>
        public const string GaId = "gaid";
        /// <summary>
        /// The link ends in the "id=" query parameter, so an app's package id is appended directly
        /// after it.
        /// </summary>
        public const string PlayStoreLink = "https://play.google.com/store/apps/details?id=";
    }
}
