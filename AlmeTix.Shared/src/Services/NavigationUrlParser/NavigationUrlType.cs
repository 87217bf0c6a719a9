/*
 * Names the kinds of navigation target a URL can resolve to, from phone, email and web links to
 * app screens and product listing variants.
 */
namespace AlmeTix.Shared.Services.NavigationUrlParser;

public enum NavigationUrlType
{
    /// <summary>
    /// Unknown is declared first, so it takes the value 0 and is what an unset field of this type
    /// holds.
    /// </summary>
    Unknown,
    Telephone,
    Email,
    ExternalWeb,
    PDF,
    MyAccount,
    HomePage,
    ProductListPageCategory,
    CMSStorefront,
    ProductListPageKeyword,
    ProductDetailsPage,
    ProductListPageClearanceCategory,
    ProductListPageClearanceKeyword,
    ProductListPageSaleCategory,
    ProductListPageSaleKeyword,
    ProductListPageSaleEventKeyword,
    ProductListPageSaleEventCategory,
    Favourites,
    ShoppingBag,
    StoreLocator,
    Settings,
    BarcodeScanner,
    BrandsAZ,
    Help,
    AddToBag,
    Zendesk,
    Checkout,
    SofasChairs,
    AppStore,
    Browser,
    AddToFavourite,
    Faq,
    Evouchers,
    FlowersExternalLink,
    GiftCards,
    SaleEventSlotManagement,
    SaleEventShopNow,
    OsaPlp,
    LingeriePass,
    CmsPathOnlyHeroCategory,
    Privacy,
    Terms
}
