/*
 * Lists lower-case strings naming deep-link destinations. Favourites here is "favourites", which
 * differs in case from FeatureConstants.Favourites, so the two cannot stand in for each other.
 */
namespace AlmeTix.Shared.Constants
{
    public class BranchConstants
    {
        //Branchd Deep Link Refel Providers
        public const string Favourites = "favourites";
        public const string ShoppingBag = "bag";
        public const string StoreLocator = "stores";
        public const string Settings = "settings";
        public const string BarcodeScanner = "barcodescanner";
        public const string AppStore = "appstore";
        public const string CanonicalUrl = "canonicalurl";
    }
}
