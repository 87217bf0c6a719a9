using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.AddToBagNotification
{
    /// <summary>
    /// What the add-to-bag pop-up shows about the bag line just added, and for how long.
    /// </summary>
    public class AddToBagNotificationDetails
    {
        public string Brand { get; set; }
        public string Description { get; set; }
        public string SizeDescription { get; set; }
        public string Price { get; set; }
        public bool IsSalePrice { get; set; }
        public string ImageUrl { get; set; }
        public int BagItemCount { get; set; }
        /// <summary>
        /// Milliseconds the pop-up stays up.
        /// </summary>
        public int Duration { get; set; }
    }

    public static class AddToBagNotificationExtensions
    {
        /// <summary>
        /// The count is read from the sale-event bag in sale-event mode, else from the main bag.
        /// </summary>
        public static AddToBagNotificationDetails GenerateAddToBagNotification(this MobileShoppingBagItem bagItem, IAppValueProvider valueProvider, IClientSession clientSession)
        {
            var bag = clientSession.IsSaleEventMode ? clientSession.CurrentSession?.SaleEventSessionBag : clientSession.CurrentSession?.Bag;
            return new AddToBagNotificationDetails
            {
                Brand = bagItem.ItemBrand,
                Description = bagItem.Description,
                SizeDescription = bagItem.SizeDescription,
                Price = bagItem.Price,
                IsSalePrice = bagItem.IsSalePrice,
                ImageUrl = bagItem.Image,
                BagItemCount = bag?.ItemCount ?? 0,
                Duration = valueProvider.PdpAddToBagNotificationDuration
            };
        }
    }
}
