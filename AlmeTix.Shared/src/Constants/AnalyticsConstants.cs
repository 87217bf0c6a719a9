/*
 * Holds the fixed strings that the app's analytics code sends: event names, parameter keys, the
 * values sent under those keys, screen names, and a few format and regex pattern strings. They are
 * grouped into nested static classes by feature area. Nothing here has state or behaviour. Every
 * member is a public const string, so C# copies each value into every assembly that references it
 * at compile time, and a changed value reaches callers only after they are rebuilt. Many groups
 * follow the same shape: an event name, then parameter keys, then the values sent under those
 * keys. Several keys and values appear in more than one group with identical text.
 */
namespace AlmeTix.Shared.Constants
{
    /// <summary>
    /// Members are reached by qualified name, for example
    /// AnalyticsConstants.Filters.FilterEventName. The top-level members hold keys and labels that
    /// are not tied to one feature group.
    /// </summary>
    public static class AnalyticsConstants
    {
        public const string UndefinedAnalyticsValue = "";

        /// <summary>
        /// This key and LoginStatusIdentifier use camel or Pascal case rather than the snake_case
        /// of most keys here. C# string equality is case-sensitive, so the casing is part of the
        /// value.
        /// </summary>
        public const string PushNotificationID = "pushNotificationIdentifier";

        public const string LoginStatusIdentifier = "LoginStatus";

        public const string UndefinedValue = "Undefined";

        /// <summary>
        /// Bag through HelpTermsAndConditions, and MyAccount, are readable labels with spaces and
        /// capitals, unlike snake_case keys such as page_type below. PrivacyPolicy has the same
        /// text as CustomerServiceLinks.PrivacyPolicy, and equal const strings compare equal
        /// wherever they are used.
        /// </summary>
        public const string Bag = "Bag";

        public const string Help = "Help FAQ";

        public const string PrivacyPolicy = "Privacy Policy";

        public const string HelpTermsAndConditions = "Help Terms & Conditions";

        public const string Loaded = "loaded";

        public const string Page_Type = "page_type";

        public const string Ribbon = "ribbon";

        public const string Group = "group";

        public const string Empty = "empty";

        public const string PID = "pid";

        public const string Postion = "position";

        public const string Clicked = "clicked";

        public const string ProductRecommendationName = "product_recommendation";

        /// <summary>
        /// These three form one event. DoneEditingBagEventName is the event, DoneEditingBagParam is
        /// the key and DoneEditingBagValue is the value sent under it. ShoppingBag holds a trio
        /// with the same event and key text, but its value is "Complete" with a capital C. Because
        /// string equality is case-sensitive, the two values are distinct.
        /// </summary>
        public const string DoneEditingBagParam = "item_edit_done";

        public const string DoneEditingBagValue = "complete";

        public const string DoneEditingBagEventName = "shoppingbag";

        public const string MyAccount = "My Account";

        public const string Country = "site_country";

        public const string Country_Language = "site_country_language";

        public const string RPID = "rpid";

        /// <summary>
        /// Item_Name has the same text as BarcodeScanner.Item_name. Item_Sku keeps the upper-case
        /// SKU inside its value.
        /// </summary>
        public const string Item_Sku = "item_SKU";

        public const string Item_Name = "item_name";

        public const string LoggedInState = "loggedin_state";

        public const string SplashScreenEvent = "AppLoading";

        public const string SplashScreen = "splash_screen";

        public const string FirebaseScreenName = "firebase_screen";

        public const string OrderCompletePushNotifications = "ordercomplete_pushnotifications";

        public const string HitTimestamp = "hit_timestamp";

        public const string PageLocation = "page_location";

        /// <summary>
        /// Holds two event names (app_error and content_error), three keys that name a kind of
        /// failure (error_type, error_image_type, error_content_type) and five values that all
        /// begin with app_.
        /// </summary>
        public static class AppErrorEventNames
        {
            public const string ErrorEventName = "app_error";

            public const string ErrorContentEventName = "content_error";

            public const string ErrorParameterName = "error_type";

            public const string ErrorImageFailureParameterName = "error_image_type";

            public const string ErrorContentFailureParameterName = "error_content_type";

            /// <summary>
            /// The three Contingency values name the offline, full-outage and redirection states.
            /// RegularBagDiscrepancy and StaffBagDiscrepancy differ only by the staff_ segment.
            /// </summary>
            public const string ContingencyOffline = "app_offline";

            public const string ContingencyFullOutage = "app_full_outage";

            public const string ContingencyRedirection = "app_redirection";

            public const string RegularBagDiscrepancy = "app_bag_discrepancy";

            public const string StaffBagDiscrepancy = "app_staff_bag_discrepancy";
        }

        public static class AppImagery
        {
            public const string ImageRatio = "image_ratio";
        }

        /// <summary>
        /// Banner and BannerId have the same text as CmsBanners.Banner and CmsBanners.BannerId.
        /// Action matches Inbox.ParameterAction and WebBridge.Action, and Click matches
        /// Homepage.Click and ProductPage.Click. Equal const strings compare equal, so any of these
        /// can stand in for its twin.
        /// </summary>
        public static class Banners
        {
            public const string Banner = "banner";

            public const string Action = "action";

            public const string BannerId = "banner_id";

            public const string BannerClick = "banner_click";

            public const string Click = "click";
        }

        /// <summary>
        /// Orientation has the same text as DeviceOrientation.Orientation. The group's own values
        /// are lower-case snake_case, whereas ScreenNames.BarcodeScanner is the Pascal-case
        /// "BarcodeScanner", so the two are different strings.
        /// </summary>
        public static class BarcodeScanner
        {
            public const string Barcode_Scanner = "barcode_scanner";

            public const string Camera_Scan = "camera_scan";

            public const string Barcode_No = "barcode_no";

            public const string Success = "success";

            public const string Fail = "fail";

            public const string Scanner = "scanner";

            public const string Open = "open";

            public const string Item_Id = "item_id";

            public const string Item_name = "item_name";

            public const string Currency = "currency";

            public const string Value = "value";

            public const string Manual_Scan = "manual_scan";

            public const string Orientation = "orientation";

            public const string RecentlyScanned = "recently_scanned";
        }

        /// <summary>
        /// BrandsDirectoryCategory and Parameter are plain labels. The four "Selected" members are
        /// composite format strings.
        /// </summary>
        public static class BrandsDirectory
        {
            public const string BrandsDirectoryCategory = "Brands";

            public const string Parameter = "BrandsPage";

            /// <summary>
            /// Each of these four holds one {0} slot after a label and a space-pipe-space
            /// separator. For example, string.Format(LetterSelected, "B") gives "Alphabet | B" and
            /// string.Format(BrandSelected, "Acme") gives "Brand | Acme". Calling string.Format
            /// with no argument for the slot throws FormatException.
            /// </summary>
            public const string LetterSelected = "Alphabet | {0}";

            public const string DepartmentSelected = "Department | {0}";

            public const string IconSelected = "Icon | {0}";

            public const string BrandSelected = "Brand | {0}";
        }

        /// <summary>
        /// Names of query-string keys: several click-identifier keys and the six utm_ keys that
        /// follow the common UTM tagging convention. GoogleClickId has the same text as
        /// DeepLink.GoogleCampaignID.
        /// </summary>
        public static class CampaignDetails
        {
            public const string GoogleClickId = "gclid";

            public const string GBRAID = "gbraid";

            public const string WBRAID = "wbraid";

            public const string DoubleClickClickId = "dclid";

            public const string FacebookClickId = "fbclid";

            public const string MicrosoftClickId = "msclkid";

            public const string TwitterClickId = "twclid";

            public const string YahooClickId = "yclid";

            public const string ZanoxClickId = "zanpid";

            public const string UtmContent = "utm_content";

            public const string UtmTerm = "utm_term";

            /// <summary>
            /// Holds "parameter", the same key that appears inside the three DeepLink query strings
            /// FirstWithSingleParameter, FirstWithMultipleParameter and
            /// SecondWithMultipleParameter.
            /// </summary>
            public const string parameter = "parameter";

            public const string UtmSource = "utm_source";

            public const string UtmMedium = "utm_medium";

            public const string UtmCampaign = "utm_campaign";

            public const string UtmId = "utm_id";
        }

        /// <summary>
        /// BannerOpen holds "open", a value rather than a key, and matches BarcodeScanner.Open,
        /// CmsBanners-style lower-case actions and ProductPeek.Open.
        /// </summary>
        public static class CmsBanners
        {
            public const string Banner = "banner";

            public const string CreditBanner = "credit_banner";

            public const string BannerType = "banner_type";

            public const string BannerAction = "banner_action";

            public const string BannerId = "banner_id";

            public const string BannerLoaded = "banner_loaded";

            public const string BannerOpen = "open";
        }

        /// <summary>
        /// Transition is Pascal case while TransitionAnimation is snake_case. The remaining members
        /// are readable phrases such as "PDP Loaded" and "Swipe Down", whose spaces and capitals
        /// are part of the value.
        /// </summary>
        public static class CustomAnimation
        {
            public const string Transition = "Transition";

            public const string TransitionAnimation = "transition_animation";

            public const string Back = "Back";

            public const string Failed = "Failed";

            public const string Success = "Success";

            public const string PdpNotLoaded = "PDP Not Loaded";

            public const string PdpLoaded = "PDP Loaded";

            public const string SwipeDown = "Swipe Down";
        }

        /// <summary>
        /// Footer and FooterLinks are lower-case keys. The other five members are readable link
        /// labels; PrivacyPolicy repeats the top-level text, and TermsAndConditions lacks the "Help
        /// " start of HelpTermsAndConditions.
        /// </summary>
        public static class CustomerServiceLinks
        {
            public const string Footer = "footer";

            public const string FooterLinks = "popover_links";

            public const string ContactUs = "Contact Us";

            public const string FAQ = "FAQ";

            public const string PrivacyPolicy = "Privacy Policy";

            public const string TermsAndConditions = "Terms & Conditions";

            public const string Rate = "Rate This App";
        }

        public static class DeepLink
        {
            /// <summary>
            /// DeepLinkEvent is the bare event name. Most other keys extend it with a deep_link_
            /// prefix, while Campaign, Source, Origin and the URL keys do not.
            /// </summary>
            public const string DeepLinkEvent = "deep_link";

            public const string DeepLinkBegin = "deep_link_begin";

            public const string DeepLinkCampaign = "deep_link_campaign";

            public const string DeepLinkType = "deep_link_type";

            public const string DeepLinkUrl = "deep_link_url";

            public const string DeepLinkFail = "deep_link_fail";

            public const string DeepLinkFeature = "deep_link_feature";

            public const string DeepLinkChannel = "deep_link_channel";

            public const string DeepLinkClickIdentifier = "deep_link_click_identifier";

            public const string PushNotification = "push_notification";

            public const string DeepLinkJourneyAction = "deep_link_journey";

            /// <summary>
            /// GoogleCampaignID holds the same text as CampaignDetails.GoogleClickId.
            /// GoogleCampaignSource is a different key, gclsrc.
            /// </summary>
            public const string GoogleCampaignID = "gclid";

            public const string GoogleCampaignSource = "gclsrc";

            public const string Campaign = "campaign";

            public const string Source = "source";

            public const string Origin = "origin";

            public const string Canonical_Url = "canonical_url";

            /// <summary>
            /// Universal_Link and UniversalLink hold the same text, so either name yields an equal
            /// string.
            /// </summary>
            public const string Universal_Link = "universal_link";

            /// <summary>
            /// The three strings hold one key/value pair in the three positions it can take in a
            /// URL query: FirstWithSingleParameter is a whole query starting with ?,
            /// FirstWithMultipleParameter is a first pair with its trailing &amp;, and
            /// SecondWithMultipleParameter is a later pair with its leading &amp;.
            /// "p?parameter=openapp1982&amp;a=1" contains both of the first two as substrings,
            /// while "p?a=1&amp;parameter=openapp1982" contains only the third. Order therefore
            /// matters when these are tested with Contains or Replace.
            /// </summary>
            public const string FirstWithSingleParameter = "?parameter=openapp1982";

            public const string FirstWithMultipleParameter = "parameter=openapp1982&";

            public const string SecondWithMultipleParameter = "&parameter=openapp1982";

            public const string InAppNotification = "in_app_notification";

            public const string UniversalLink = "universal_link";
        }

        /// <summary>
        /// One key, one event name and the two orientation values, portrait and landscape.
        /// </summary>
        public static class DeviceOrientation
        {
            public const string Orientation = "orientation";

            public const string OrientationChange = "orientation_change";

            public const string PortraitOrientation = "portrait";

            public const string LandscapeOrientation = "landscape";
        }

        /// <summary>
        /// OpenedEvent and EvoucherClicked use hyphens and camel case ("ee-productImpression"),
        /// unlike the snake_case around them. PlpScreenName matches ScreenNames.ProductListPage and
        /// PLP.PLPEventName.
        /// </summary>
        public static class Evouchers
        {
            public const string PlpScreenName = "PLP";

            public const string OpenedEvent = "ee-productImpression";

            public const string EvoucherClicked = "ee-productClick";

            public const string Value = "egiftcard_value";

            public const string ValueSelected = "value_selected";

            /// <summary>
            /// Value, Design, Delivery and Message carry an egiftcard_ prefix, whereas GiftCards
            /// uses giftcard_ for the same ideas, so the two sets are different strings.
            /// ValueSelected, DeliveryDateSelected and AddToCart match GiftCards exactly.
            /// </summary>
            public const string EGiftCard = "egiftcard";

            public const string Design = "egiftcard_design";

            public const string DesignSelected = "design_selected";

            public const string RecipientEmailEntered = "recipient_email_entered";

            public const string PredefinedMessage = "predefined_message";

            public const string DeliveryDateSelected = "delivery_date_selected";

            public const string Delivery = "egiftcard_delivery";

            public const string Error = "error";

            public const string EGiftCardError = "egiftcard_error";

            public const string AddToCart = "add_to_cart";

            public const string Message = "egiftcard_message";
        }

        /// <summary>
        /// ActiveCollections and PreviousCollections are keys. ControlGroup "CTRL" and
        /// ExperimentalGroup "EXP" are the two group labels sent with the ab_test event.
        /// </summary>
        public static class ExperimentalFeatureCollections
        {
            public const string ExperimentEventName = "ab_test";

            public const string ActiveCollections = "active_collections";

            public const string PreviousCollections = "previous_collections";

            public const string ControlGroup = "CTRL";

            public const string ExperimentalGroup = "EXP";
        }

        /// <summary>
        /// The fb_mobile_ event names and the fb_-prefixed keys in EventData follow the standard
        /// naming of the Facebook app events SDK. ViewPage and the UK_ and INT_ names carry no fb_
        /// prefix.
        /// </summary>
        public static class Facebook
        {
            public const string EventViewContent = "fb_mobile_content_view";

            public const string EventAddToCart = "fb_mobile_add_to_cart";

            public const string EventPurchase = "fb_mobile_purchase";

            public const string EventSearchResult = "fb_mobile_search";

            public const string EventViewPage = "ViewPage";

            public const string NewCustomer = "New Customer";

            public const string PageTypeProductPage = "Product_Page";

            public const string PageTypeOrderComplete = "checkoutOrderConfirmation";

            public const string PageTypeClearance = "Clearance";

            public const string ContentTypeProductGroup = "product_group";

            /// <summary>
            /// The same two actions, add to cart and search result, each appear with a UK_ and an
            /// INT_ prefix, giving four distinct names.
            /// </summary>
            public const string UK_AddToCart = "UK_AddToCart";

            public const string INT_AddToCart = "INT_AddToCart";

            public const string UK_SearchResult = "UK_SearchResult";

            public const string INT_SearchResult = "INT_SearchResult";

            /// <summary>
            /// PageType has the same text as the top-level Page_Type.
            /// </summary>
            public static class EventData
            {
                public const string PageType = "page_type";

                public const string ContentId = "fb_content_id";

                public const string Contents = "fb_content";

                public const string ContentType = "fb_content_type";

                public const string Currency = "fb_currency";

                /// <summary>
                /// This is the one EventData key with a leading underscore. Dropping the underscore
                /// would give a different key.
                /// </summary>
                public const string Value = "_valueToSum";

                public const string DeliveryCost = "delivery_cost";

                public const string OrderId = "order_id";

                public const string NewCustomerFlag = "new_customer_flag";

                public const string Category = "category";

                public const string Type = "type";

                public const string CategoryType = "category_type";
            }
        }

        /// <summary>
        /// FavouritesPopUpName is a readable label, while the rest are snake_case. RemoveEvent says
        /// favourites, whereas WishList.RemoveFromWishList uses wishlist wording, so the two are
        /// different strings.
        /// </summary>
        public static class Favourites
        {
            public const string FavouritesEvent = "favourites";

            public const string AddEventItemName = "add_to_wishlist_item_name";

            public const string ItemCount = "item_count";

            public const string RemoveEvent = "remove_from_favourites";

            public const string SizePickerSelected = "favourites_size_select";

            public const string FavouritesPopUpName = "Favourites Pop Up";
        }

        /// <summary>
        /// FilterEventName is the event. The ParamName members are keys and the ExpectedValue
        /// members are the values sent under them.
        /// </summary>
        public static class Filters
        {
            public const string FilterEventName = "filter";

            public const string OpenCategoryParamName = "expand_filter_open";

            public const string CategoryParamName = "expanded_filter";

            public const string SelectOptionParamName = "filter_option_select";

            public const string DeselectOptionParamName = "filter_option_deselect";

            public const string ApplyParamName = "filter_apply";

            public const string ClearAllParamName = "filter_clear";

            public const string ClearAllExpectedValue = "All";

            /// <summary>
            /// OpenParamName and CloseParamName hold the same key, filter_box. Within this group an
            /// open and a close differ only by the value sent, "Open" or "Close", so changing one
            /// key alone would split what are now two values of one key.
            /// </summary>
            public const string OpenParamName = "filter_box";

            public const string OpenExpectedValue = "Open";

            public const string CloseParamName = "filter_box";

            public const string CloseExpectedValue = "Close";

            public const string ChangeFilterURLParamName = "filter_used";
        }

        /// <summary>
        /// PageId uses a hyphen (gift-cards) rather than an underscore. MessageNone "none" is a
        /// value, not a key.
        /// </summary>
        public static class GiftCards
        {
            public const string GiftCard = "giftcard";

            public const string PageId = "gift-cards";

            public const string RecipientDetailsEntered = "recipient_details_entered";

            public const string Message = "giftcard_message";

            /// <summary>
            /// The three _chars keys name character counts for the first name, last name and
            /// message. The two RecipientError keys name postcode and field errors.
            /// </summary>
            public const string FirstNameChars = "giftcard_first_name_chars";

            public const string LastNameChars = "giftcard_last_name_chars";

            public const string MessageChars = "giftcard_message_chars";

            public const string MessageNone = "none";

            public const string RecipientErrorPostcode = "recipient_error_postcode";

            public const string RecipientErrorFields = "recipient_error_fields";

            public const string DeliveryDateSelected = "delivery_date_selected";

            public const string Delivery = "giftcard_delivery";

            public const string Value = "giftcard_value";

            public const string ValueSelected = "value_selected";

            public const string Selected = "giftcard_selected";

            public const string AddToCart = "add_to_cart";
        }

        /// <summary>
        /// HeaderEventName "header" has the same text as Inbox.EventNameHeader.
        /// </summary>
        public static class Header
        {
            public const string HeaderEventName = "header";

            public const string PrimaryNavBrandSelectedParamName = "brand_icon";

            public const string NavLinkParamName = "nav_quicklink_name";

            public const string CategoryLinkParameterName = "nav_cat_open";

            public const string SubCategoryLinkParameterName = "nav_sub_cat_open";

            public const string SubSubCategoryLinkParameterName = "nav_sub_sub_cat_open";

            public const string ProductLinkParamName = "nav_product_link";

            public const string PersonalisedCategoriesName = "nav_personalised_options";

            /// <summary>
            /// The three SALE keys step one level deeper each time: menu, submenu, subsubmenu.
            /// SaleEventHeader is upper-case "SALE", matching the SALE_ start of Search.SaleSearch
            /// and WishList.SaleWishListEventName.
            /// </summary>
            public const string SaleEventCategoryParameter = "menu";

            public const string SaleEventSubCategoryParameter = "submenu";

            public const string SaleEventSubSubCategoryParameter = "subsubmenu";

            public const string SaleEventHeader = "SALE";

            public const string NavMissionParameterName = "nav_mission";

            public const string CountryLinkParamName = "country_select_open";

            public const string CountryLinkExpectedValue = "open";

            public const string CountrySelectedParamName = "country_select";

            public const string LanguageSelectedParamName = "country_language";

            public const string ConfirmCountrySelectedParamName = "country_shop_now";

            public const string NextLogoParamName = "next_icon";

            /// <summary>
            /// These expected values are lower case with spaces. MyAccountExpectedValue "my
            /// account" differs only in case from the top-level MyAccount and
            /// Toolbar.ToolbarAccountValue, which are therefore distinct strings.
            /// </summary>
            public const string MyAccountExpectedValue = "my account";

            public const string NextLogoExpectedValue = "back to homepage";

            public const string FavouritesExpectedValue = "favourites";

            public const string OrderTrackingExpectedValue = "order tracking";

            public const string CartExpectedValue = "cart";

            /// <summary>
            /// BrariTraExpectedValue is all lower case, while the ScreenNames BrariTra members use
            /// "BrariTra" with capitals.
            /// </summary>
            public const string BrariTraExpectedValue = "braritra";

            public const string Personalised = "Personalised";

            /// <summary>
            /// Three readable position labels, each starting with "Category ".
            /// </summary>
            public static class BookLocations
            {
                public const string Top = "Category Top";

                public const string Image = "Category Image";

                public const string Bottom = "Category Bottom";
            }
        }

        /// <summary>
        /// HomepageEvent and HomepageLoadedEvent are event names. ModuleSelected is a key, and
        /// StorefrontSelected and Click are values.
        /// </summary>
        public static class Homepage
        {
            public const string HomepageEvent = "homepage";

            public const string HomepageLoadedEvent = "homepage_loaded";

            public const string ModuleSelected = "hp_module_click";

            public const string StorefrontSelected = "storefront";

            public const string Click = "click";
        }

        /// <summary>
        /// ParameterInbox, ExpectedValueInbox and EventNameInbox all hold "inbox", and
        /// ParameterAction holds the same "action" as Banners.Action. These names therefore yield
        /// equal strings.
        /// </summary>
        public static class Inbox
        {
            public const string EventNameInbox = "inbox";

            public const string EventNameHeader = "header";

            public const string ParameterAction = "action";

            public const string ParameterInbox = "inbox";

            public const string ParameterInboxMessage = "inbox_message";

            public const string ParameterBack = "back";

            public const string ParameterPushNotifications = "push_notifications";

            public const string ExpectedValueRead = "read";

            public const string ExpectedValueDelete = "delete";

            public const string ExpectedValueInbox = "inbox";

            public const string ExpectedValueMessage = "message";

            public const string ExpectedValueEnable = "enable";

            public const string ExpectedValueRedirect = "redirect";
        }

        /// <summary>
        /// Both page types are camel case ("productDetailsPage", "shoppingBag"), unlike the
        /// snake_case and Pascal-case screen names elsewhere.
        /// </summary>
        public static class IntellRecs
        {
            public const string PageTypePdp = "productDetailsPage";

            public const string PageTypeShoppingBag = "shoppingBag";
        }

        /// <summary>
        /// StockChecker has the same text as StoreChecker.StockChecker.
        /// ItemListNames.CollectInStoreStockChecker and ScreenNames.StockChecker hold the readable
        /// "Stock Checker" instead.
        /// </summary>
        public static class ItemListId
        {
            public const string StockChecker = "stock_checker";
        }

        /// <summary>
        /// Readable list names with spaces and capitals. AddToCartFavourites and FlowersAndAddons
        /// also contain underscores inside the phrase, which are part of the value.
        /// </summary>
        public static class ItemListNames
        {
            public const string AddToCartFavourites = "Add To Cart_Favourites";

            public const string RemoveFromCart = "Remove From Cart";

            public const string ViewCart = "View Cart Items";

            public const string ViewPdpItem = "View PDP Item";

            public const string ProductPeekItem = "Product Peek Item";

            public const string PlpProductPeekItem = "PLP Press and Hold Item";

            public const string PlpSelectedItem = "PLP Selected Item";

            public const string AddToFavourites = "Add To Favourites";

            public const string PlpItems = "PLP Items";

            public const string FlowersAndAddons = "Flowers and Add_Ons";

            public const string AddToCart = "Add To Cart";

            public const string CollectInStore = "Stock Reserve";

            public const string CollectInStoreStockChecker = "Stock Checker";

            public const string AddToWishList = "Add To WishList";

            public const string RemoveFromWishList = "Remove From WishList";
        }

        /// <summary>
        /// One event and one key, plus members named with a Value suffix for that key. NotNowValue
        /// has the same text as OnboardingPushNotifications.ParameterPromptNotNowValue.
        /// </summary>
        public static class KeepMeIntheLoop
        {
            public const string EventName = "KMITL";

            public const string ParameterName = "CTA";

            public const string DismissValue = "close";

            public const string SendMeNotificationsValue = "send_me_notifications";

            public const string EnableNotificationsValue = "enable_notifications";

            public const string NotificationAllowValue = "allow";

            public const string NotificationNotAllowValue = "not_allow";

            public const string NotNowValue = "not_now";

            public const string OpenSettingsValue = "open_settings";
        }

        public static class LingeriePassport
        {
            /// <summary>
            /// EventName is feature-specific, while ListEventName "view_item_list", ItemsParamater
            /// "items" and ListParamater "list_name" are generic item-list names that match no
            /// prefix of their own.
            /// </summary>
            public const string EventName = "lingerie_pass";

            public const string ListEventName = "view_item_list";

            public const string ActionParamater = "action";

            public const string ItemsParamater = "items";

            public const string ListParamater = "list_name";

            public const string ScreenNameValue = "Lingerie Pass";

            public const string DropdownSelectionValue = "dropdown";

            public const string MultiSelectionValue = "multiselect";

            /// <summary>
            /// BandValue, CupValue and LifestyleValue all start with bra_. ProductPage uses pdp_
            /// keys for band and cup, so these are different strings.
            /// </summary>
            public const string BandValue = "bra_band_size";

            public const string CupValue = "bra_cup_size";

            public const string LifestyleValue = "bra_style";

            public const string SubmitOptionsValue = "submit";

            public const string BackValue = "back";

            public const string EditDetailsValue = "edit_details";

            public const string ViewMoreValue = "view_more";

            public const string SearchPills = "search_pill";

            public const string PromoCode = "lingerie_pass_promo";
        }

        /// <summary>
        /// Every key here begins with ad_banner, unlike the banner_ keys in Banners and CmsBanners.
        /// BannerImpression and Select are values.
        /// </summary>
        public static class NextAds
        {
            public const string Banner = "ad_banner";

            public const string BannerAction = "ad_banner_action";

            public const string BannerId = "ad_banner_id";

            public const string BannerPosition = "ad_banner_position";

            public const string BannerImpression = "impression";

            public const string Select = "select";
        }

        public static class OnScreenAdertisement
        {
            /// <summary>
            /// OSAEventName is the event and the osa_ members are keys. The two Regex members are
            /// verbatim patterns meant for System.Text.RegularExpressions.
            /// </summary>
            public const string OSAEventName = "osa";

            public const string OSAImpressionName = "osa_banner_impression";

            public const string OSADimensionsName = "osa_banner_dimensions";

            public const string OSAClickParameterName = "osa_banner_click";

            public const string OSABannerDismissedName = "osa_action";

            public const string OSATrayDismissedName = "osa_close";

            /// <summary>
            /// Group 1 captures the run of digits after ord=, so in "x;ord=8123;y" group 1 is
            /// "8123". Because \d* allows zero digits, "ord=;" also matches with an empty group 1.
            /// Regex.Match returns only the first occurrence.
            /// </summary>
            public const string OSAOrdRegex = @"ord=(\d*)";

            /// <summary>
            /// Captures a run of digits standing between two slashes. In "ads/4567/img", group 1 is
            /// "4567". A segment such as "/ab/" does not match because only digits may lie between
            /// the slashes, and "//" matches with an empty group 1.
            /// </summary>
            public const string OSACreativeIdRegex = @"/(\d*)/";

            public const string OsaBannerFail = "osa_banner_fail";
        }

        /// <summary>
        /// EventName has the same text as DeepLink.PushNotification. The two Prompt values are
        /// answers to the prompt, while PushAllowed, PushNotAllowed and PushProvisional are the
        /// three status values for ParameterStatus.
        /// </summary>
        public static class OnboardingPushNotifications
        {
            public const string EventName = "push_notification";

            public const string ParameterPrompt = "push_notification_prompt";

            public const string ParameterStatus = "push_notification_status";

            public const string ParameterPromptTurnOnValue = "turn_on";

            public const string ParameterPromptNotNowValue = "not_now";

            public const string PushAllowed = "allowed";

            public const string PushNotAllowed = "not_allowed";

            public const string PushProvisional = "provisional";
        }

        /// <summary>
        /// PLPEventName is upper case and matches ScreenNames.ProductListPage.
        /// SortOpenParameterName holds "open", and PLPSortName and PLPFilterName are readable
        /// labels.
        /// </summary>
        public static class PLP
        {
            public const string PLPEventName = "PLP";

            public const string ColourOptionParameterName = "plp_colour_option";

            public const string SortTypeParameterName = "sort_type";

            public const string SortBoxParameterName = "sort_box";

            public const string SortOpenParameterName = "open";

            public const string PLPSortName = "PLP Sort";

            public const string PLPFilterName = "PLP Filter";

            /// <summary>
            /// EventName and SelectEventName are two events under the PLP_seo_tile stem. The
            /// seo_tile_ members are keys describing the tile, its filter, number, position and
            /// option number.
            /// </summary>
            public static class SeoTile
            {
                public const string EventName = "PLP_seo_tile";

                public const string SelectEventName = "PLP_seo_tile_select";

                public const string SeoTileParameterName = "seo_tile";

                public const string SeoTileFilterParameterName = "seo_tile_filter";

                public const string SeoTileNumberParameterName = "seo_tile_number";

                public const string SeoTilePositionParameterName = "seo_tile_position";

                public const string SeoTileOptionNumberParameterName = "seo_tile_option_number";
            }
        }

        public static class ProductPage
        {
            public const string ProductShareItem = "pdp_item_share_open";

            public const string ProductPageSwipeProductImage = "pdp_imagethumbnail";

            public const string ProductPageColourSelectedEventName = "pdp_colour_select";

            public const string PopUpCheckOutEventName = "pdp_start_checkout";

            public const string PopUpViewBagEventName = "pdp_view_bag";

            public const string ProductPageDropDown = "pdp_dropdown";

            public const string ProductPageSize = "size";

            /// <summary>
            /// ProductPageEvent "PDP" is shared by ScreenNames.ProductPage, SizeSelector.Category,
            /// StoreChecker.Category, SBC.SofaPageName and VideoInApp.EventName.
            /// </summary>
            public const string ProductPageEvent = "PDP";

            public const string SizeSelected = "pdp_size_select";

            public const string SizeGuide = "pdp_size_guide";

            public const string StockStatus = "pdp_stock_status";

            public const string DescriptionOpened = "pdp_description";

            public const string OpenAction = "opened";

            /// <summary>
            /// These two values join two words with a bare pipe and no spaces. StoreChecker values
            /// use " | " with spaces, so the separators are not interchangeable.
            /// </summary>
            public const string ReviewStarsOpenedAction = "opened|stars";

            public const string ReviewsOpenedAction = "opened|details";

            public const string ReviewStars = "pdp_reviews";

            public const string ReviewPage = "Reviews";

            public const string FitSelectedEventName = "pdp_fit_select";

            public const string BandSelectionParamName = "pdp_band_size";

            public const string CupSelectionParamName = "pdp_cup_size_s";

            public const string SideAddToBag = "side_atb";

            public const string Load = "load";

            public const string Tray = "tray";

            public const string Click = "click";

            public const string ProductPageButton = "pdp_button";

            public const string Fullscreen = "fullscreen";

            public const string ReadMore = "read_more";

            public const string ReadLess = "read_less";

            /// <summary>
            /// Coords, CoordsParent and CoordsImpression share the co_ords stem. Flowers,
            /// FlowersIframe and FlowersRemoval share flowers.
            /// </summary>
            public const string Coords = "co_ords";

            public const string CoordsParent = "co_ords_parent";

            public const string CoordsImpression = "co_ords_impression";

            public const string Flowers = "flowers";

            public const string FlowersIframe = "flowers_iframe";

            public const string TrackGAEvent = "TrackGAEvent";

            public const string FlowersRemoval = "flowers_removal";

            public const string GiftCardDetailsOpened = "pdp_gift_card_details_opened";

            public const string GiftCardDetailsSelected = "pdp_gift_card_details_selected";

            public const string LoadiFrame = "Load iFrame";

            /// <summary>
            /// A composite format string with one {0} slot: string.Format(ProductID, "123") gives
            /// "ProductID: 123, Source: SearchResultsPage". The source part is fixed text.
            /// </summary>
            public const string ProductID = "ProductID: {0}, Source: SearchResultsPage";

            /// <summary>
            /// TitleType is the key and TitleTypeStandard and TitleTypeStyled are its two values.
            /// </summary>
            public const string TitleType = "title_type";

            public const string TitleTypeStandard = "standard";

            public const string TitleTypeStyled = "styled";

            public const string PdpBrandTitle = "pdp_brand_title";

            /// <summary>
            /// ViewItem holds the same "view_item" as ProductPeek.ViewItem.
            /// </summary>
            public const string ViewItem = "view_item";

            public const string LengthSelected = "pdp_length_select";
        }

        public static class ProductPageListNames
        {
            public const string YouMayAlsoLike = "you_may_also_like";

            public const string StyleWith = "styled_with";
        }

        /// <summary>
        /// Lower-case action values, plus ItemVariantRegular "Regular", which is capitalised.
        /// AddToBag matches WishList.AddToBagParamName and FindSimilar matches
        /// VisualSearch.FindSimilar.
        /// </summary>
        public static class ProductPeek
        {
            public const string AddToBag = "add_to_bag";

            public const string AddToBagSelectSize = "add_to_bag_select_size";

            public const string AddToWishlist = "add_to_wishlist";

            public const string Close = "close";

            public const string FindSimilar = "find_similar";

            public const string Open = "open";

            public const string ViewItem = "view_item";

            public const string ItemVariantRegular = "Regular";
        }

        /// <summary>
        /// The two event names and four keys match the promotion events and parameters recommended
        /// by Firebase and Google Analytics.
        /// </summary>
        public static class Promotions
        {
            public const string View_Promotion = "view_promotion";

            public const string Select_Promotion = "select_promotion";

            public const string Promotion_Id = "promotion_id";

            public const string Promotion_Name = "promotion_name";

            public const string Creative_Name = "creative_name";

            public const string Creative_Slot = "creative_slot";
        }

        /// <summary>
        /// SofaPageName, PdpButtonParameterName and SofaThumbnailParamName share their text with
        /// ProductPage.ProductPageEvent, ProductPage.ProductPageButton and
        /// ProductPage.ProductPageSwipeProductImage. SofaDeliveryTimeParamName holds "deliver_time"
        /// as written.
        /// </summary>
        public static class SBC
        {
            public const string SofaEventName = "sofa";

            public const string PlpSelectSofaParameterName = "plp_sofa_selected";

            public const string SofaPageName = "PDP";

            public const string SofaActionParameterName = "sofa_action";

            public const string SofaOptionParameterName = "sofa_option";

            public const string SofaSelectionParameterName = "sofa_selection";

            public const string PdpButtonParameterName = "pdp_button";

            public const string SofaDeliveryTimeParamName = "deliver_time";

            public const string SofaThumbnailParamName = "pdp_imagethumbnail";

            public const string OrderSwatch = "order_swatch";

            public const string SofaOpen = "open";

            public const string SofaSelect = "select";

            public const string SofaFabric = "fabric";

            public const string SofaShare = "share";
        }

        /// <summary>
        /// One event name, then a popup label and three values. RegeisterSignInName holds "sign in
        /// / register" with spaces and a slash.
        /// </summary>
        public static class ScreenElements
        {
            public const string ScreenElementEventName = "screen_element";

            public const string PopUpName = "popup";

            public const string DismissName = "dismiss";

            public const string GuestName = "guest";

            public const string RegeisterSignInName = "sign in / register";
        }

        public static class ScreenNames
        {
            public const string Country_Selection = "CountrySelection";

            public const string Home_Page = "Home";

            public const string Favourites = "Favourites";

            public const string ProductListPage = "PLP";

            public const string ProductPage = "PDP";

            public const string ShoppingBag = "Cart";

            public const string CustomerService = "CustomerService";

            public const string CustomerServiceDescription = "CustomerServiceDescription";

            public const string StoreLocator = "StoreLocator";

            public const string NoInternet = "NoInternet";

            public const string TechnicalError = "TechnicalError";

            public const string ForceUpgrade = "ForceUpgrade";

            /// <summary>
            /// These four end in an underscore so that text appended after them forms one name:
            /// "Storefront_" + "sale" gives "Storefront_sale". WebScreenPrefix is "Web_", while
            /// BrariTra is a full name ending in " Web" with a space.
            /// </summary>
            public const string CMSStorefront = "Storefront_";

            public const string MyAccountScreen = "Account_";

            public const string CheckoutScreen = "Checkout_";

            public const string WebScreenPrefix = "Web_";

            public const string BrariTra = "BrariTra Web";

            public const string BrariTraCreate = "BrariTra Create";

            public const string BrariTraUpdate = "BrariTra Update";

            public const string BrariTraSignIn = "BrariTra Sign In";

            public const string Search = "Search";

            public const string BarcodeScanner = "BarcodeScanner";

            /// <summary>
            /// StockChecker and SalesWishList are readable names with spaces, while most other
            /// screen names here are single Pascal-case words.
            /// </summary>
            public const string StockChecker = "Stock Checker";

            public const string SalesWishList = "Sales WishList";
        }

        public static class Search
        {
            /// <summary>
            /// Keys mostly end in ParameterName. OpenExpectedValue "open" and OpenValue "Open"
            /// differ only in case and are distinct strings.
            /// </summary>
            public const string SearchBoxParameterName = "search_box";

            public const string SearchTermParameterName = "search_term";

            public const string OpenExpectedValue = "open";

            public const string SuggestionParameterName = "auto_s_list_select";

            public const string RecentSearchParameterName = "search_kw_recent";

            public const string DeleteRecentSearchParameterName = "search_kw_delete";

            public const string ImageSelectParameterName = "auto_s_image_select";

            public const string SearchResultsCountParameterName = "search_results_count";

            public const string SearchPillParameterName = "search_pill_name";

            public const string SearchPillTypeParameterName = "search_pill_type";

            public const string SearchTermTranslatedParameterName = "search_term_translated";

            public const string OpenValue = "Open";

            public const string SearchBarcodeParamName = "search_barcode";

            /// <summary>
            /// QuickFiltersImage "visual" and QuickFiltersText "text" are the two quick-filter
            /// values. SaleSearch is an upper-case SALE_ event name like
            /// WishList.SaleWishListEventName.
            /// </summary>
            public const string QuickFiltersImage = "visual";

            public const string QuickFiltersText = "text";

            public const string SaleSearch = "SALE_search";
        }

        public static class ShoppingBag
        {
            public const string LastItemViewedEvent = "last_item_viewed";

            public const string LastItemPurchasedEvent = "last_item_purchased_event";

            public const string Checkout = "checkout";

            /// <summary>
            /// Several events here share "shoppingbag", which is also the top-level
            /// DoneEditingBagEventName. They differ only by the parameter key that follows, such as
            /// item_edit or item_size.
            /// </summary>
            public const string EditBagEventName = "shoppingbag";

            public const string EditBagParamName = "item_edit";

            public const string EditBagExpectedValue = "Open";

            /// <summary>
            /// EditSizeDropDownEventName holds item_quantity_edit, the same text as
            /// EditQuantityEventName, so the two names yield one value.
            /// </summary>
            public const string EditSizeDropDownEventName = "item_quantity_edit";

            public const string OpenSizeDropDownEventName = "shoppingbag";

            public const string OpenSizeDropDownParameterName = "item_size";

            public const string OpenSizeDropDownExpectedValue = "Open";

            public const string ConfirmSizeDropDownEventName = "shoppingbag";

            public const string ConfirmSizeDropDownParameterName = "item_size_edit";

            public const string EditQuantityEventName = "item_quantity_edit";

            public const string ItemQuantityEventName = "item_quantity";

            public const string DoneEdittingBagEventName = "shoppingbag";

            public const string DoneEdittingBagParamName = "item_edit_done";

            public const string DoneEdittingBagExpectedValue = "Complete";

            public const string Shoppingbag = "shoppingbag";
        }

        /// <summary>
        /// Every member here has a twin in StoreChecker with identical name and text.
        /// ParameterSizeSelect also matches ProductPage.SizeSelected.
        /// </summary>
        public static class SizeSelector
        {
            public const string Category = "PDP";

            public const string ParameterSizeSelect = "pdp_size_select";

            public const string ParameterGuideSelect = "pdp_size_select_guide";

            public const string ParameterAddToCart = "pdp_size_add_to_cart";

            public const string ValueOpen = "open";

            public const string ValueOpened = "opened";

            public const string ValueClose = "close";
        }

        public static class SocialLinks
        {
            public const string SocialEventName = "social";

            public const string SocialParamName = "social_links";
        }

        public static class StoreChecker
        {
            /// <summary>
            /// A readable value with " | " separating a label from the state "ON".
            /// </summary>
            public const string AvailableStockOnlyOn = "available stock only | ON";

            public const string Category = "PDP";

            public const string ParameterSizeSelect = "pdp_size_select";

            public const string ParameterGuideSelect = "pdp_size_select_guide";

            public const string ParameterAddToCart = "pdp_size_add_to_cart";

            public const string PdpStockCheck = "pdp_stock_check";

            public const string StoreSearch = "store_search";

            public const string Search = "search";

            public const string ValueOpen = "open";

            public const string ValueOpened = "opened";

            public const string ValueClose = "close";

            /// <summary>
            /// These two values have three segments joined by " | " and differ only in "available"
            /// versus "unavailable".
            /// </summary>
            public const string ValueOpenOnlineSizeTray = "open | size tray | available online";

            public const string ValueOpenNotOnlineSizeTray = "open | size tray | unavailable online";

            public const string StockChecker = "stock_checker";
        }

        /// <summary>
        /// Every parameter key carries the albevio_ prefix. Url keeps "URL" in capitals, so the key
        /// is "albevio_URL".
        /// </summary>
        public static class Albevio
        {
            /// <summary>
            /// The event name is the bare word, without the trailing underscore that the keys below
            /// add to it.
            /// </summary>
            public const string EventName = "albevio";

            public const string Style = "albevio_style";

            public const string GroupId = "albevio_group_id";

            public const string GroupName = "albevio_group_name";

            public const string OrderNumber = "albevio_order_number";

            public const string Action = "albevio_action";

            public const string StoryId = "albevio_story_id";

            public const string ContentType = "albevio_content_type";

            public const string InteractionType = "albevio_interaction_type";

            public const string Watched = "albevio_watched";

            public const string ButtonId = "albevio_button_id";

            public const string Url = "albevio_URL";

            public const string ProductId = "albevio_product_id";

            public const string ProductName = "albevio_product_name";
        }

        public static class Toolbar
        {
            /// <summary>
            /// ToolbarEventName and ToolbarOpenParamName are snake_case. The Value members are
            /// readable: Home, Favourites and Search match ScreenNames members, and Bag and My
            /// Account match the top-level Bag and MyAccount.
            /// </summary>
            public const string ToolbarEventName = "tool_bar";

            public const string ToolbarOpenParamName = "tool_bar_open";

            public const string ToolbarHomeValue = "Home";

            public const string ToolbarFavouritesValue = "Favourites";

            public const string ToolbarBagValue = "Bag";

            public const string ToolbarAccountValue = "My Account";

            /// <summary>
            /// ToolbarEventActionName and ToolbarEventCategoryName are readable phrases, and
            /// ToolbarEnabledValue is "Enabled" with a capital E.
            /// </summary>
            public const string ToolbarEventActionName = "Accessed Tool Bar";

            public const string ToolbarEventCategoryName = "Nav Tool Bar";

            public const string ToolbarEnabledValue = "Enabled";

            public const string ToolbarSearchValue = "Search";
        }

        public static class UspBanner
        {
            public const string Usp = "usp";
        }

        public static class VideoInApp
        {
            /// <summary>
            /// EventName is "PDP", the same as ProductPage.ProductPageEvent. Video is a key and the
            /// other three are values.
            /// </summary>
            public const string EventName = "PDP";

            public const string Video = "video";

            public const string VideoComplete = "complete";

            public const string Play = "play";

            public const string CloseVideo = "close";
        }

        public static class VisualSearch
        {
            /// <summary>
            /// VisualSearchEvent and VisualSearchAction hold the same text. IntelRecsAction equals
            /// IntelRecsReferralTag, and ImageUploadAction equals ImageUploadReferralTag, so an
            /// action and a referral tag can produce the same string.
            /// </summary>
            public const string VisualSearchEvent = "visual_search";

            public const string VisualSearchAction = "visual_search";

            public const string IntelRecsAction = "intel_recs";

            public const string FindSimilar = "find_similar";

            public const string ExploreMore = "explore_more";

            public const string Referral = "referral";

            /// <summary>
            /// Option is the key for the three entry points camera_icon, camera_button and
            /// photo_button.
            /// </summary>
            public const string Option = "option";

            public const string CameraIconOption = "camera_icon";

            public const string CameraButtonOption = "camera_button";

            public const string PhotoButtonOption = "photo_button";

            public const string ImageUploadAction = "image_upload";

            public const string ImageCancelAction = "image_cancel";

            public const string ImageRejectAction = "image_reject";

            public const string ImageAction = "visual_search_image";

            public const string LabelAction = "visual_search_label";

            public const string BackAction = "back";

            public const string SizeSelectorReferralTag = "size_selector";

            public const string ImageUploadReferralTag = "image_upload";

            public const string IntelRecsReferralTag = "intel_recs";

            public const string ProductImageReferralTag = "product_image";

            public const string PressAndHoldReferralTag = "press_hold";

            public const string ErrorCode = "error_code";
        }

        public static class WebBridge
        {
            /// <summary>
            /// EventCategory, EventAction and EventLabel are the three keys of a category, action
            /// and label triple. True is the four-letter string "true", not a bool, so it must be
            /// sent or compared as text.
            /// </summary>
            public const string Account = "account";

            public const string ForgottenPassword = "forgotten_password";

            public const string True = "true";

            public const string Method = "method";

            public const string EmailPassword = "Email / Password";

            public const string LoginAttempt = "login_attempt";

            /// <summary>
            /// Failed "Failed" matches CustomAnimation.Failed and Error "error" matches
            /// Evouchers.Error. Registration keys extend the registration stem with _begin,
            /// _complete and _input.
            /// </summary>
            public const string Failed = "Failed";

            public const string Login = "login";

            public const string Error = "error";

            public const string Payment = "payment";

            public const string Delivery = "delivery";

            public const string Action = "action";

            public const string Registration = "registration";

            public const string RegistrationBegin = "registration_begin";

            public const string RegistrationComplete = "registration_complete";

            public const string RegistrationInput = "registration_input";

            public const string EventCategory = "event_category";

            public const string EventAction = "event_action";

            public const string EventLabel = "event_label";

            public const string PaymentType = "payment_type";

            public const string PaymentSuccess = "payment_success";
        }

        public static class WebView
        {
            public const string WebViewEvent = "webview";
        }

        public static class WishList
        {
            /// <summary>
            /// SaleWishListEventName begins with upper-case SALE_. OriginParamValue "sales
            /// wishlist" is lower case with a space, whereas ScreenNames.SalesWishList is "Sales
            /// WishList", so these are distinct strings.
            /// </summary>
            public const string SaleWishListEventName = "SALE_wishlist";

            public const string WishListItemUnavailableParamName = "wishlist_item_unavailable";

            public const string SizeSelectorParamName = "size_selector_open";

            /// <summary>
            /// AddToBagParamName has the same text as ProductPeek.AddToBag. ViewBag and
            /// StartCheckout carry a wishlist_ prefix, while ProductPage's matching events use
            /// pdp_.
            /// </summary>
            public const string AddToBagParamName = "add_to_bag";

            public const string OriginParamValue = "sales wishlist";

            public const string RemoveFromWishList = "remove_from_wishlist";

            public const string ViewBag = "wishlist_view_bag";

            public const string StartCheckout = "wishlist_start_checkout";
        }
    }
}
