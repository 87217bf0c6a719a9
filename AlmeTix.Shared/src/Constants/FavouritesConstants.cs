/*
 * Holds favourites button labels and stock status codes along with their display descriptions.
 */
namespace AlmeTix.Shared.Constants
{
    public class FavouritesConstants
    {
        //General Constnats
        public const string NotifyMeButtonText = "NOTIFY ME";
        public const string SubmitEmailButtonText = "SUBMIT EMAIL ADDRESS";
        public const string UnavailableButtonText = "CURRENTLY UNAVAILABLE";
        /// <summary>
        /// Codes have no spaces and descriptions do: LowStock pairs with "Low Stock", but SoldOut
        /// and SaleSoldOut have no matching description here, and OutOfStockOptionStatusDescription
        /// has no code of the same name.
        /// </summary>
        public const string InStockOptionStatus = "InStock";
        public const string SoldOutStockOptionStatus = "SoldOut";
        public const string SaleSoldOutStockOptionStatus = "SaleSoldOut";
        public const string OutOfStockOptionStatusDescription = "Out of Stock";
        public const string InStockOptionStatusDescription = "In Stock";
        public const string LowStockStockOptionStatusDescription = "Low Stock";
        public const string LowStockStockOptionStatus = "LowStock";
        public const string NotSelectedStockOptionStatusDescription = "Choose Size";
        public const string RemoveItemText = "Remove";
        public const string SizeText = "Size";
    }
}
