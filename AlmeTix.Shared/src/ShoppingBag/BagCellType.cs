/*
 * Names each kind of cell the shopping bag list can show, from bag and saved items to banners,
 * ads, gift rows, promo codes and the footer.
 */
namespace AlmeTix.Shared.ShoppingBag;

public enum BagCellType
{
    BagNotification,
    SavedItemNotification,
    CustomItemNotification,
    BagItem,
    SaveForLaterHeader,
    SavedItem,
    SaveForLaterFooter,
    Recommendations,
    GoogleAd,
    ImageBanner,
    PromoCode,
    EvoucherItem,
    GiftItem,
    AddGiftItem,
    GiftBanner,
    FlowerItem,
    GiftCardItem,
    KeyboardScrollSpacer,
    CollectInStoreHeader,
    CollectInStoreItem,
    ApplePayExpressHeader,
    CmsContent,
    NextAdSkinnyBanner,
    NextAdAdvertBanner,
    RejectedFreeGiftItem,
    Footer
}
