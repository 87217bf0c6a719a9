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

        /// <summary>
        /// A bag line saved for later. A relative item link is made absolute on the session's web
        /// root, so the saved item opens from any later session.
        /// </summary>
        public AppSavedItem(MobileShoppingBagItem item, AlmeTix.Shared.Providers.IClientSession clientSession)
        {
            ItemId = item.ItemID;
            ItemNumber = item.ItemNumber;
            OptionCode = item.OptionNo;
            Brand = item.ItemBrand;
            ItemDescription = item.Description;
            SizeDescription = item.SizeDescription;
            ImageUrl = item.Image;
            ItemUrl = item.Url != null && !item.Url.StartsWith("http") && clientSession?.AppConfig?.WebRootUrl != null
                ? clientSession.AppConfig.WebRootUrl.TrimEnd('/') + "/" + item.Url.TrimStart('/')
                : item.Url;
            Price = item.Price;
            Chain = item.Chain;
            IsDiscount = item.IsDiscount;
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
