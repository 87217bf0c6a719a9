/*
 * Holds fixed English display strings for the shopping bag's free gift and e-voucher sections,
 * such as labels and button texts.
 */
namespace AlmeTix.Shared.ShoppingBag
{
    public static class Constants
    {
        public const string FreeGift = "Free Gift";
        public const string Evoucher = "";
        public const string AddGiftTitle = "Your order qualifies for a FREE gift (subject to Terms & Conditions)…";
        public const string AddGiftButton = "ADD TO BAG";
        public const string GiftSize = "Size";
        public const string GiftMessage = "Gift Message";
        public const string GiftQuantity = "Qty";
        public const string RemoveGift = "REMOVE";
        public const string GiftBannerShopNow = "SHOP NOW";
        /// <summary>
        /// Has the same text as GiftSize, but is kept as its own constant so each section's label
        /// can change on its own.
        /// </summary>
        public const string EvoucherSizeLabel = "Size";
        public const string EvoucherQuantityLabel = "Qty";
        public const string EvoucherRemoveButtonText = "Remove";
    }
}
