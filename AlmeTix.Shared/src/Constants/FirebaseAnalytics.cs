/*
 * Groups Firebase analytics event names, parameter names and link labels into nested classes,
 * reached as FirebaseAnalytics.Header, .PLP and .CustomerServiceLinks.
 */
namespace AlmeTix.Shared.Constants
{
    public class FirebaseAnalytics
    {
        public class Header
        {
            public const string HeaderEventName = "header";
            /// <summary>
            /// This parameter is paired with CountryLinkExpectedValue, whose "open" is the value
            /// expected for it.
            /// </summary>
            public const string CountryLinkParamName = "country_select_open";
            public const string CountryLinkExpectedValue = "open";
            public const string CountrySelectedParamName = "country_select";
            public const string LanguageSelectedParamName = "country_language";
            public const string ConfirmCountrySelectedParamName = "country_shop_now";
            public const string SiteCountry = "site_country";
            public const string SiteLanguage = "site_language";
        }

        public class PLP
        {
            public const string PLPEventName = "PLP";
            public const string SortTypeParameterName = "sort_type";
        }

        public class CustomerServiceLinks
        {
            /// <summary>
            /// Footer, FooterLinks and Settings name where links sit; the values below them are
            /// display labels with spaces and capitals, not snake-case identifiers.
            /// </summary>
            public const string Footer = "footer";
            public const string FooterLinks = "popover_links";
            public const string Settings = "settings";

            //Footer links
            public const string ContactUs = "Contact Us";
            public const string FAQ = "FAQ";
            public const string PrivacyPolicy = "Privacy Policy";
            public const string TermsAndConditions = "Terms & Conditions";

            //Settings links
            public const string Help = "Help";
            /// <summary>
            /// Rate holds "Rate This App", not the single word of its name.
            /// </summary>
            public const string Rate = "Rate This App";
            public const string Notifications = "Enable Push Notifications";
            public const string AppSettings = "App Settings";
            public const string BarcodeScanner = "Barcode Scanner";
            public const string StoreLocator = "Store Locator";
        }
    }
}
