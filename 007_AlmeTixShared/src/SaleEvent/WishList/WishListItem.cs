using System.Collections.Generic;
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
        public string RawPrice { get; set; }
        public string ItemVariant { get; set; }
        public List<ItemInfoOption> ItemOptions { get; set; } = new List<ItemInfoOption>();
        public ItemInfoOption ActiveOption { get; set; }
        public bool IsAddToBagProcessing { get; set; }
    }
}
