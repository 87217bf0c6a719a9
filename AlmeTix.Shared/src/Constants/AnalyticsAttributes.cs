/*
 * Collects string values for analytics events, screen names, attribute keys and labels as
 * compile-time constants, grouped only by the comments between them. Some values coincide:
 * BagAdded and Added both hold "Added", and MyAccountScreenName and MyAccountPage both hold "My
 * Account", so code comparing against one of them cannot tell it from the other. Being const, each
 * value is copied into any assembly that reads it, so a changed value takes effect there only
 * after that assembly is rebuilt.
 */
namespace AlmeTix.Shared.Constants
{
    public class AnalyticsAttributes
    {
        public const string SuccessfulState = "Successful";
        public const string FailedState = "Failed";
        public const string ScreenView = "ScreenView";
        public const string BagView = "Bag View";
        public const string BagAdded = "Added";
        public const string BagRemoved = "Removed"; 
        public const string BagQuantityChangeIncrease = "BagQuantityIncrease";
        public const string BagQuantityChangeDecrease = "BagQuantityDecrease";
        public const string Added = "Added";
        public const string iPhone = "iPhone";
        public const string Careers = "Careers";
        public const string QuickViewTray = "PLP_tray";

        //Generic Attributes for Analytics
        public const string UndefinedGAValue = "Blank";
        /// <summary>
        /// The value is "RPIDForBranch", not the constant's name, and that value is what gets
        /// written or matched.
        /// </summary>
        public const string RPID = "RPIDForBranch";
        public const string Impression = "Impression";
        public const string NotSupplied = "Not Supplied";
        public const string PrimaryNav = "PrimaryNav";
        public const string SearchTerm = "Search Term";
        /// <summary>
        /// Price, PriceFrom and PriceTo are lower-case, unlike most values here, so a
        /// case-sensitive match needs them exactly as written.
        /// </summary>
        public const string Price = "price";
        public const string PriceFrom = "from";
        public const string PriceTo = "to";

        //Filter Analytics Attributes
        public const string FilterOptionSelected = "true";

        //Product Actions
        public const string ProductSelected = "Product Selected";

        //Screen Names

        //Screen names for Google Analytics
        public const string CountrySelectorScreenName = "Country Selector";
        /// <summary>
        /// Most values from here to ShoppingBagScreenName are capitalised words separated by
        /// spaces, but ShoppingBagScreenName holds "ShoppingBag" with none, so no single rule turns
        /// these names into their values.
        /// </summary>
        public const string ProductPageScreenName = "Product Page";
        public const string MyAccountScreenName = "My Account";
        public const string CheckoutScreenName = "Checkout";
        public const string CheckoutCompleteScreenName = "Checkout Completed";
        public const string FavouritesPhoneScreenName = "Favourites";
        public const string FavouritesTabletScreenName = "Favourites Tablet";
        public const string HelpScreenName = "Help";
        public const string KeywordSearchScreenName = "Keyword Search Page";
        public const string SaleClearanceScreenName = "Sale Clearance Storefront";
        public const string SearchResultsScreenName = "Search Results";
        public const string SizingGuideScreenName = "Sizing Guide";
        public const string StoreLocatorScreenName = "Store Locator";
        public const string ClearanceScreenName = "Clearance";
        public const string SaleScreenName = "Sale";
        public const string ContingencyScreenName = "Contingency";
        public const string HomePageScreenName = "Home Page";
        public const string ShoppingBagScreenName = "ShoppingBag";

        //Screen names for Google Analytics 4

        public const string SBCProductPageScreenName = "SBC Product Page";
        public const string SBCOptionsPageScreenName = "SBC Options";
        public const string CheckoutCompletePage = "Order Complete";
        public const string MyAccountPage = "My Account";

        // Product Actions
        public const string ProductAddToBag = "Add to bag from Product Page";
        public const string AddedToBagPopout = "Added to Bag (Pop Out)";

        /// <summary>
        /// These three values start with an ampersand, as Google Analytics field keys do, and the
        /// dimension and metric codes carry no index of their own.
        /// </summary>
        public const string ClientIdKey = "&cid";
        public const string GA_CustomDimensionCode = "&cd";
        public const string GA_CustomMetricCode = "&cm";

        // Monetate event types
        public const string MonetateFeatureSwitchEnabledAction = "MonetateFeature";
        public const string MonetateFeatureSwitchLaunchedLabel = "AppLaunch";

        //To track the App behaviours on the app for Backbutton Bail-out
        public const string FiltersMenuLabelPrefix = "filter-menu";
        /// <summary>
        /// This is a complete value, while FiltersMenuLabelPrefix above ends without a separator
        /// and is only the start of a label.
        /// </summary>
        public const string BackButtonBailedOut = "BackButtonBailedOut";
    }
}
