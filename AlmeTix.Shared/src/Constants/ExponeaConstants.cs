/*
 * Holds compile-time string constants in nested static classes: attribute keys, custom action
 * identifiers, one event name with its two parameter keys, event names, push notification settings
 * and values. The classes have no state or methods, and callers read the constants directly.
 * Because these are const, the compiler copies their values into every assembly that uses them, so
 * a changed value only takes effect once those assemblies are rebuilt. Some C# names differ from
 * the string they hold, and a few strings repeat across classes, so trace behaviour by the string
 * value rather than by the member name.
 */
namespace AlmeTix.Shared.Constants
{
    /// <summary>
    /// Being static, it cannot be instantiated and holds nothing but the nested classes below.
    /// </summary>
    public static class ExponeaConstants
    {
        /// <summary>
        /// Attribute key strings; for most members the C# name equals the string, and keywords is
        /// the one member here whose value differs from its name.
        /// </summary>
        public static class Attributes
        {
            public const string action = "action";
            public const string action_id = "action_id";
            public const string action_name = "action_name";
            public const string action_type = "action_type";
            public const string android_push_notification_id = "android_push_notification_id";
            /// <summary>
            /// Holds the same string as PushNotificationsSettings.apple_push_id; changing one
            /// without the other makes the two diverge.
            /// </summary>
            public const string apple_push_notification_id = "apple_push_notification_id";
            public const string attributes = "attributes";
            public const string authentication_state = "authentication_state";
            /// <summary>
            /// The capital S is part of the string, and any case-sensitive comparison, such as the
            /// default ordinal one, will only match it as written.
            /// </summary>
            public const string authorisation_Status = "authorisation_Status";
            public const string brand = "brand";
            public const string campaign_id = "campaign_id";
            public const string campaign_name = "campaign_name";
            public const string campaign_priority = "campaign_priority";
            public const string campaign_policy = "campaign_policy";
            public const string category_level_1 = "category_level_1";
            public const string category_level_2 = "category_level_2";
            public const string category_level_3 = "category_level_3";
            public const string consent_category = "consent_category";
            public const string sent_timestamp = "sent_timestamp";
            public const string deliveryMethod = "deliveryMethod";
            public const string deliveryTime = "deliveryTime";
            public const string dimension23 = "dimension23";
            public const string dimension27 = "dimension27";
            public const string division = "division";
            public const string keywords = "keyword";
            public const string link = "link";
            public const string local_country = "local_country";
            public const string local_currency = "local_currency";
            public const string local_language = "local_language";
            public const string local_language_variant = "local_language_variant";
            public const string location = "location";
            public const string message = "message";
            public const string page_type = "page_type";
            public const string platform = "platform";
            public const string position = "position";
            public const string price = "price";
            public const string product_id = "product_id";
            /// <summary>
            /// The plural keys here and in variant_ids are separate strings, not built from the
            /// singular forms.
            /// </summary>
            public const string product_ids = "product_ids";
            public const string quantity = "quantity";
            public const string results = "results";
            public const string screen = "screen";
            public const string shipping = "shipping";
            public const string site = "site";
            public const string status = "status";
            public const string stock_level = "stock_level";
            public const string sub_division = "sub_division";
            public const string subject = "subject";
            public const string title = "title";
            public const string transaction_id = "transaction_id";
            public const string type = "type";
            public const string url = "url";
            public const string value = "value";
            public const string variant = "variant";
            public const string variant_id = "variant_id";
            public const string variant_ids = "variant_ids";
            /// <summary>
            /// The list is only partly alphabetical (sent_timestamp and the entries from here on
            /// break the order), so look keys up by value rather than by position.
            /// </summary>
            public const string push_notification = "push_notification";
            public const string push_notification_title = "push_notification_title";
            public const string app_version = "app_version";
            public const string device_model = "device_model";
            public const string device_type = "device_type";
            public const string os_name = "os_name";
            public const string os_version = "os_version";
            public const string sdk = "sdk";
            public const string sdk_version = "sdk_version";
            public const string is_update = "is_update";
        }

        /// <summary>
        /// Nine identifiers: three kinds (deeplink, open app, browser), each with the suffixes 0, 1
        /// and 2; the strings are upper case and differ from the C# names.
        /// </summary>
        public static class ExponeaCustomActions
        {
            public const string Deeplink0 = "EXPONEA_ACTION_DEEPLINK_0";
            public const string Deeplink1 = "EXPONEA_ACTION_DEEPLINK_1";
            public const string Deeplink2 = "EXPONEA_ACTION_DEEPLINK_2";
            public const string OpenApp0 = "EXPONEA_ACTION_APP_0";
            public const string OpenApp1 = "EXPONEA_ACTION_APP_1";
            public const string OpenApp2 = "EXPONEA_ACTION_APP_2";
            public const string Browser0 = "EXPONEA_ACTION_BROWSER_0";
            public const string Browser1 = "EXPONEA_ACTION_BROWSER_1";
            public const string Browser2 = "EXPONEA_ACTION_BROWSER_2";
        }

        /// <summary>
        /// Groups one event name with the two parameter keys declared beside it, band_size and
        /// cup_size.
        /// </summary>
        public static class LingeriePassport
        {
            public const string EventName = "lingerie_passport";
            public const string BandSizeParamater = "band_size";
            public const string CupSizeParamater = "cup_size";
        }

        /// <summary>
        /// Event name strings; end_session_tracking, start_session_tracking and pushtoken hold a
        /// value other than their C# name, so search by the string when tracing an event.
        /// </summary>
        public static class Names
        {
            public const string campaign = "campaign";
            public const string cart_update = "cart_update";
            public const string checkout = "checkout";
            public const string country_selection = "country_selection";
            /// <summary>
            /// Values.delay_apple_opt_in holds the identical string.
            /// </summary>
            public const string delay_apple_opt_in = "delay_apple_opt_in";
            public const string end_session_tracking = "session_end";
            public const string in_app_cta = "in_app_cta";
            public const string purchase = "purchase";
            public const string purchase_item = "purchase_item";
            public const string pushtoken = "push_token";
            public const string start_session_tracking = "session_start";
            public const string view_category = "view_category";
            public const string view_item = "view_item";
            public const string wishlist = "wishlist";
        }

        /// <summary>
        /// Short keys such as title, message and url, a notification channel's id, name and
        /// description, and two platform sets of authorised, id and timestamp keys.
        /// </summary>
        public static class PushNotificationsSettings
        {
            public const string action = "action";
            /// <summary>
            /// action and actions differ by one letter and are separate strings.
            /// </summary>
            public const string actions = "actions";
            public const string browser = "browser";
            /// <summary>
            /// Unlike the keys around it, channelDescription contains spaces, channelName mixes
            /// case with an underscore, and channelID is an upper-case literal.
            /// </summary>
            public const string channelDescription = "ValvaVex Push Notification Channel";
            public const string channelID = "CHANNEL_ID";
            public const string channelName = "ValvaVex_Channel";
            public const string deeplink = "deeplink";
            public const string image = "image";
            public const string message = "message";
            public const string push_attributes = "push_attributes";
            public const string title = "title";
            public const string url = "url";
            public const string silent = "silent";

            /// <summary>
            /// The apple_ keys follow an _authorised, _id, _timestamp suffix pattern; apple_push_id
            /// repeats the string of Attributes.apple_push_notification_id.
            /// </summary>
            public const string apple_push_authorised = "apple_push_notification_authorised";
            public const string apple_push_id = "apple_push_notification_id";
            public const string apple_push_timestamp = "apple_push_notification_timestamp";

            /// <summary>
            /// Same three-suffix pattern with google in the strings, while Attributes uses
            /// android_push_notification_id, so the two id keys are different strings.
            /// </summary>
            public const string google_push_authorised = "google_push_notification_authorised";
            public const string google_push_id = "google_push_notification_id";
            public const string google_push_timestamp = "google_push_notification_timestamp";
        }

        /// <summary>
        /// Value strings; a few are not snake_case, so compare against the exact text.
        /// </summary>
        public static class Values
        {
            /// <summary>
            /// Four add_to_/remove_from_ pairs appear in this class (cart, favourites,
            /// save_for_later, wishlist), with quantity_update and size_update beside them.
            /// </summary>
            public const string add_to_cart = "add_to_cart";
            public const string add_to_favourites = "add_to_favourites";
            public const string add_to_save_for_later = "add_to_save_for_later";
            public const string add_to_wishlist = "add_to_wishlist";
            public const string app = "app";
            /// <summary>
            /// authorised, not_authorised and provisional (near the end) form a related set of
            /// strings.
            /// </summary>
            public const string authorised = "authorised";
            public const string clicked = "clicked";
            public const string country_selected = "country_selected";
            /// <summary>
            /// Names.delay_apple_opt_in holds the identical string.
            /// </summary>
            public const string delay_apple_opt_in = "delay_apple_opt_in";
            public const string delivered = "delivered";
            public const string favourites = "favourites";
            public const string geofencingOnBoardingAccepted = "geofencing_onboarding_accepted";
            public const string geofencingOnBoardingDeclined = "geofencing_onBoarding_declined";
            public const string in_app_clicked = "in_app_clicked";
            public const string in_app_dismissed = "in_app_dismissed";
            /// <summary>
            /// Holds "In Stock" with a space and capitals, and mobile_notification below also holds
            /// a space instead of an underscore.
            /// </summary>
            public const string instock = "In Stock";
            public const string language_selected = "language_selected";
            public const string mobile_notification = "mobile notification";
            public const string deeplink_url = "deeplink_url";
            public const string not_authorised = "not_authorised";
            public const string push_notifications = "push_notifications";
            public const string quantity_update = "quantity_update";
            public const string remove_from_cart = "remove_from_cart";
            public const string remove_from_favourites = "remove_from_favourites";
            public const string remove_from_save_for_later = "remove_from_save_for_later";
            public const string remove_from_wishlist = "remove_from_wishlist";
            public const string save_for_later = "save_for_later";
            public const string size_update = "size_update";
            public const string unavailable = "unavailable";
            public const string keep_me_logged_in = "keep_me_logged_in";
            /// <summary>
            /// The string starts with a # character, unlike the other values here, so code
            /// comparing against it must include that character.
            /// </summary>
            public const string openmmsite = "#openmsite";
            public const string provisional = "provisional";
            /// <summary>
            /// This entry, those from keep_me_logged_in down and deeplink_url above fall outside
            /// alphabetical order, so new entries have no fixed place.
            /// </summary>
            public const string opened = "opened";
        }
    }
}
