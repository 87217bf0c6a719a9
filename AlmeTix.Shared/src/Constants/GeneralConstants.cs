/*
 * Gathers unrelated shared values: navigation type names, URL paths, labels, defaults and bag
 * limits, with NavType and BagConstants as nested groups.
 */
using System;

namespace AlmeTix.Shared.Constants
{
    public class GeneralConstants
    {
        //New Classs is they get bigger
        public static class NavType
        {
            public const string Header = "Header";
            public const string Category = "Category";
            public const string Link = "Link";
            public const string Storefront = "Storefront";
            public const string IndependentLink = "SecondaryIndependentNavbarLink";
        }

        public const string PremiumProductIndicator = "LE";
        public const int KeepMeInTheLoopDelay = 30;
        public const string CdnBaseUrl = "/Common/Items/Default/Default/";
        /// <summary>
        /// The UK path is the international one placed under a secure/account/ prefix, and neither
        /// path has a leading slash.
        /// </summary>
        public const string IntOrderTrackingUrlRelativePath = "MyAccount/OrderTracking";
        public const string UKOrderTrackingUrlRelativePath = "secure/account/MyAccount/OrderTracking";
        public const string MonetateRequestId = "ABC123";
        public const string MonetateId = "MonetateId";
        /// <summary>
        /// The string ends at "filters=", so a filter value appended to it completes the query.
        /// </summary>
        public const string KeywordSearchFilters = "search?keyword=*&filters=";
        public const string IntelRecsYmal = "You May Also Like";
        public const string IntelRecsCab = "Customers Also Bought";
        public const string IntelRecsMftb = "More From This Brand";
        /// <summary>
        /// The string "-1", not the number, marks an unselected stock option.
        /// </summary>
        public const string NotSelectedStockOptionStatus = "-1";
        public const int DefaultBiometricDelay = 30;
        //Bag
        public const string HostedPLP = "HostedPLP";
        // CMS   
        public const string ChanelCmsStorefrontPageId = "brand-chanel";
        /// <summary>
        /// Both defaults are lower-case, and the language code contains the country code.
        /// </summary>
        public const string DefaultCountryCode = "gb";
        public const string DefaultLanguageCode = "en-gb";

        public static class BagConstants
        {
            public const string BrandedMarkdownSaleTitle = "Offer";
            public const int MaximumGiftCardsAllowedPerCustomer = 5;
            /// <summary>
            /// A TimeSpan cannot be const, so this is static readonly and is set once when the
            /// class initialises, to 30 minutes.
            /// </summary>
            public static readonly TimeSpan FlowersExpiryTimeSpan = TimeSpan.FromMinutes(30);
        }
    }
}
