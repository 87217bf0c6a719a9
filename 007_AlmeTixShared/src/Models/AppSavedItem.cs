using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// An item in the customer's saved-items list as the tracking service returns it.
    /// </summary>
    public class AppSavedItem
    {
        public AppSavedItem()
        {
        }

        /// <summary>
        /// Wraps a bag item (a linked, configurable product) to be sent to the bag's link endpoint.
        /// </summary>
        public AppSavedItem(BagItem item)
        {
            ItemNumber = item.ItemNumber;
            OptionCode = item.OptionNumber;
            Brand = item.Brand;
            ItemDescription = item.ItemName;
            Price = item.Price.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Chain = item.Chain;
            LinkedItemNo = item.LinkedItemNo;
            LinkedOptionNo = item.LinkedOptionNo;
            BagItem = item;
        }

        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
        public string OptionCode { get; set; }
        public string Brand { get; set; }
        public string ItemDescription { get; set; }
        public string SizeDescription { get; set; }
        public string ImageUrl { get; set; }
        public string ItemUrl { get; set; }
        public string Price { get; set; }
        public string Chain { get; set; }
        public string LinkedItemNo { get; set; }
        public string LinkedOptionNo { get; set; }
        public bool IsDiscount { get; set; }
        public BagItem BagItem { get; set; }
    }
}
