using System.Collections.Generic;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services.Order
{
    /// <summary>
    /// Bag state for the session; it also records request failures through IRequestErrorTracker.
    /// </summary>
    public class SessionBag : IRequestErrorTracker
    {
        public string Name { get; set; }
        public string AccountType { get; set; }
        public bool Authenticated { get; set; }
        public List<object> ChargesAndIncentives { get; set; }
        public string Currency { get; set; }
        public string CurrencySymbol { get; set; }
        public double DeliveryCharge { get; set; }
        public string DeliveryDescription { get; set; }
        public double FinalOrderValue { get; set; }
        public bool IsPreviewCustomer { get; set; }
        public bool IsShoppingBagFull { get; set; }
        public int ItemCount { get; set; }
        public List<MobileShoppingBagItem> Items { get; set; }
        public bool LowerLimitReached { get; set; }
        public double MultiBuyDiscount { get; set; }
        public List<object> MultiBuyDiscountedPromotionTypes { get; set; }
        public double OrderGoodsValue { get; set; }
        public int Version { get; set; }
        public string MultiBuyDescription { get; set; }
        public bool BagUpdateFailed { get; set; }
        /// <summary>
        /// Why the last bag update was refused (a collect-in-store item that could not be added),
        /// empty when it went through.
        /// </summary>
        public string BagUpdateStatusMessage { get; set; }
        /// <summary>
        /// Free gift offers the bag's items could still qualify for.
        /// </summary>
        public IReadOnlyList<Promotion> PotentialFreeGiftPromotions { get; set; }

        /// <summary>
        /// Sets BagUpdateFailed only; nothing here clears it, so once set it stays true on this
        /// instance.
        /// </summary>
        public void SetFailedRequest()
        {
            BagUpdateFailed = true;
        }
    }
}
