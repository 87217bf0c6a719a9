/*
 * Holds lower-case page-type strings, event group and type names, and region names for pixel
 * tracking.
 */
namespace AlmeTix.Shared.Constants
{
    public class PixelTrackingConstants
    {
        //Page Types Referal
        public const string HelpPage = "help";
        public const string ReviewsPage = "reviews";
        public const string QuickViewPage = "quickview";
        /// <summary>
        /// Several page values differ from their names: SBCOptionsPage is "furnitureoptions",
        /// SaleClearancePage is "clearance" and DescriptionPage is "productdescription".
        /// </summary>
        public const string SBCOptionsPage = "furnitureoptions";
        public const string ShoppingBagPage = "shoppingbag";
        public const string FavouritesPage = "favourites";
        public const string StoreLocatorPage = "storelocator";
        public const string SizingGuidePage = "sizingguide";
        public const string BarcodeScanner = "barcodescanner";
        public const string NavigationDrawerPage = "navigationdrawer";
        public const string SaleClearancePage = "clearance";
        public const string DescriptionPage = "productdescription";
        public const string CheckoutPage = "checkout";
        public const string CMSStorefront = "cmsstorefront";

        /// <summary>
        /// Help holds "Help" while HelpPage holds "help", so the two compare unequal unless case is
        /// ignored.
        /// </summary>
        public const string Help = "Help";
        public const string SuggestGroup = "suggest";
        public const string CartGroup = "cart";
        /// <summary>
        /// Event types are lower-case, and ClickAddEType joins its two words with a hyphen.
        /// </summary>
        public const string SubmitEType = "submit";
        public const string ClickEType = "click";
        public const string ClickAddEType = "click-add";
        /// <summary>
        /// Region names use PascalCase, except Mena, whose value is all capitals.
        /// </summary>
        public const string EasternEurope = "EasternEurope";
        public const string Eire = "Eire";
        public const string FarEast = "FarEast";
        public const string Germany = "Germany";
        public const string Israel = "Israel";
        public const string Mena = "MENA";
        public const string SouthernHemisphere = "SouthernHemisphere";
    public const string WesternEurope = "WesternEurope";    }
}
