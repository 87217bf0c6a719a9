using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.SaleEvent.WishList
{
    /// <summary>
    /// An item on the sale event wish list, with the size option chosen for it.
    /// </summary>
    public class WishListItem
    {
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// The price as shown; RawPrice is the number the bag line is built from.
        /// </summary>
        public string Price { get; set; }
        public string RawPrice { get; set; }
        public string ItemVariant { get; set; }
        /// <summary>
        /// The sizes the size selector offers, filtered as a sale-event item's.
        /// </summary>
        public ProductItemInfoOptions ItemOptions { get; set; } = new ProductItemInfoOptions { IsSaleEventItem = true };
        public ItemInfoOption ActiveOption { get; set; }
        public bool IsAddToBagProcessing { get; set; }
    }
}
