/*
 * Fixed names in three shapes: dotted Timer identifiers for screen loads, four short lowercase
 * field keys, and snake_case issue keys. The strings app, content and service head groups of issue
 * keys, while the functionality group and the final error group have no area value of their own.
 * Being const, each value is compiled into any assembly that reads it, so a changed value needs
 * those assemblies rebuilt too.
 */
namespace AlmeTix.Shared.Constants
{
    /// <summary>
    /// Timer names and issue keys sent to Prisatix; dashboards match on the exact strings, so
    /// renaming a value splits its history.
    /// </summary>
    public static class PrisatixConstants
    {
        //screen load counters
        public const string HomePageTimerIdentifier = "Timer.Homepage.HomepageLoad.FullyLoaded";
        /// <summary>
        /// Each timer value splits on dots into four parts: Timer, a group such as Homepage or Pdp,
        /// the measured span, and FullyLoaded, PartialLoad or FireToMessage.
        /// </summary>
        public const string StartupTimerIdentifier = "Timer.Homepage.StartToHomepage.FullyLoaded";
        public const string PlpToPdpTimerIdentifier = "Timer.Pdp.PlpToPdp.FullyLoaded";
        public const string PdpLoadTimerIdentifier = "Timer.Pdp.PdpLoad.FullyLoaded";
        /// <summary>
        /// Read in order, the three PartialLoad values name back-to-back stages: up to transition
        /// start, start to end, then end to Pdp.
        /// </summary>
        public const string PdpLoadToTransitionTimerIdentifier = "Timer.Pdp.PdpToTransitionStart.PartialLoad";
        public const string PdpTransitionTimerIdentifier = "Timer.Pdp.TransitionStartToTransitionEnd.PartialLoad";
        public const string PdpTransitionFinishedTimerIdentifier = "Timer.Pdp.TransitionEndToPdp.PartialLoad";
        public const string MegaNavToPlpTimerIdentifier = "Timer.Plp.MegaNavToPlp.FullyLoaded";
        public const string PlpTimerIdentifier = "Timer.Plp.PlpLoad.FullyLoaded";
        public const string ShoppingBagLoadTimerIdentifier = "Timer.ShoppingBag.Load.FullyLoaded";
        /// <summary>
        /// FireToMessage ends the bag and favourites change timers, unlike the load timers around
        /// them.
        /// </summary>
        public const string ShoppingBagChangedTimerIdentifier = "Timer.ShoppingBag.BagChanged.FireToMessage";
        public const string ShoppingBagBannerLoadTimerIdentifier = "Timer.ShoppingBag.Banner.FullyLoaded";
        public const string FavouritesLoadTimerIdentifier = "Timer.Favourites.Load.FullyLoaded";
        public const string FavouritesChangedLoadTimerIdentifier = "Timer.Favourites.FavouritesChanged.FireToMessage";
        /// <summary>
        /// Both store locator values sit in the Settings group but name different start screens,
        /// Settings and Homepage.
        /// </summary>
        public const string MenuToStoreLocatorLoadTimerIdentifier = "Timer.Settings.SettingsToStoreLocator.FullyLoaded";
        public const string HomepageToStoreLocatorLoadTimerIdentifier = "Timer.Settings.HomepageToStoreLocator.FullyLoaded";
        public const string StoreLocatorLoadTimerIdentifier = "Timer.Settings.StoreLocatorLoad.FullyLoaded";
        /// <summary>
        /// From here the MenuTo constants hold values whose span starts at Homepage, so search by
        /// the value text, not the constant name.
        /// </summary>
        public const string MenuToCountryLoadTimerIdentifier = "Timer.Settings.HomepageToCountrySelector.FullyLoaded";
        public const string CountryLoadTimerIdentifier = "Timer.Settings.CountrySelectorLoad.FullyLoaded";
        public const string MenuToBarcodeLoadTimerIdentifier = "Timer.Settings.HomepageToBarcode.FullyLoaded";
        public const string BarcodeLoadTimerIdentifier = "Timer.Settings.BarcoderLoad.FullyLoaded";
        public const string MenuToSettingsLoadTimerIdentifier = "Timer.Settings.HomepageToAppSettings.FullyLoaded";
        public const string SettingsLoadTimerIdentifier = "Timer.Settings.AppSettingsLoad.FullyLoaded";
        public const string SofaPlpLoadTimerIdentifier = "Timer.Plp.SofaPlp.FullyLoaded";

        public const string TextKey = "text";
        public const string LangKey = "lang";
        public const string UrlKey = "url";
        public const string ItemKey = "item";

        /// <summary>
        /// AppArea heads the app issue keys below it, as ContentArea and ServiceArea do for theirs.
        /// </summary>
        public const string AppArea = "app";

        //app related issues
        public const string MissingTranslation = "missing_translation";
        /// <summary>
        /// Issue keys are snake_case, a different shape from the dotted timers.
        /// </summary>
        public const string ContentChurnDetected = "content_churn_detected";
        public const string PdpSlowLoad = "pdp_slow_load";
        public const string PersonalisedContentRulesIncomplete = "personalised_content_rules_incomplete";
        public const string InconsistentReviewCount = "inconsistent_review_count";

        //app content related issues
        public const string ContentArea = "content";
        /// <summary>
        /// Several content keys start with the element they concern, as sizingguide_ and
        /// personaliseditem_, written as one word.
        /// </summary>
        public const string SizingGuideInvalid = "sizingguide_invalid";
        public const string SizingGuideBrokenLink = "sizingguide_broken_link";
        public const string PersonalisedItemInvalidJson = "personaliseditem_invalid_json";
        public const string SizingGuideDuplicateId = "sizingguide_duplicate_id";
        public const string InvalidPriceFilter = "invalid_price_filter";
        public const string FilterOptionDuplicateName = "filter_option_duplicate_name";
        public const string InvalidTotalReviewCount = "invalid_total_review_count";
        public const string InvalidAlbeviolActionUrl = "invalid_albevio_action_url";
        public const string CmsContentException = "cms_content_exception";

        // service related issues
        public const string ServiceArea = "service";
        public const string ProductAggregatorCallFailed = "product_aggregator_call_failed";
        public const string CloudPlpContentIssue = "cloud_plp_content_issue";  

        // app functionality issues
        public const string ProductPeekUnsupportedItem = "product_peek_unsupported_item";

        //Syte Issues
        public const string SyteServiceException = "syte_service_exception";

        /// <summary>
        /// These four share the prefix of the exception key above and the _error_response ending,
        /// differing only in the middle part.
        /// </summary>
        public const string SyteSimilarItemsErrorResponse = "syte_similar_items_error_response";
        public const string SyteShopTheLookErrorResponse = "syte_shop_the_look_error_response";
        public const string SyteVisualSearchBoundsErrorResponse = "syte_visual_search_bounds_error_response";
        public const string SyteVisualSearchOffersErrorResponse = "syte_visual_search_offers_error_response";

    }
}
