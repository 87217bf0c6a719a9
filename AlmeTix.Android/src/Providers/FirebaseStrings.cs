using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Android.Providers
{
    /// <summary>
    /// The event names and parameter keys logged to Firebase Analytics on Android: the SDK's
    /// standard names, and the app's own ones written the same way.
    /// </summary>
    public class FirebaseStrings : IFirebaseStrings
    {
        public string AddPaymentInfo => "add_payment_info";
        public string AddToCart => "add_to_cart";
        public string AddToWishlist => "add_to_wishlist";
        public string AppOpen => "app_open";
        public string BeginCheckout => "begin_checkout";
        public string CampaignDetails => "campaign_details";
        public string Login => "login";
        public string RemoveFromCart => "remove_from_cart";
        public string Search => "search";
        public string SelectContent => "select_content";
        public string Share => "share";
        public string SignUp => "sign_up";
        public string ViewItem => "view_item";
        public string ViewItemList => "view_item_list";
        public string ViewSearchResults => "view_search_results";
        public string AddShippingInfo => "add_shipping_info";
        public string Purchase => "purchase";
        public string Refund => "refund";
        public string SelectItem => "select_item";
        public string SelectPromotion => "select_promotion";
        public string ViewCart => "view_cart";
        public string Affiliation => "affiliation";
        public string Campaign => "campaign";
        public string Content => "content";
        public string ContentType => "content_type";
        public string Coupon => "coupon";
        public string Cp1 => "cp1";
        public string Currency => "currency";
        public string Index => "index";
        public string ItemBrand => "item_brand";
        public string ItemCategory => "item_category";
        public string ItemId => "item_id";
        public string ItemName => "item_name";
        public string ItemVariant => "item_variant";
        public string Medium => "medium";
        public string Origin => "origin";
        public string Price => "price";
        public string Quantity => "quantity";
        public string SearchTerm => "search_term";
        public string Shipping => "shipping";
        public string Method => "method";
        public string Source => "source";
        public string Tax => "tax";
        public string Term => "term";
        public string TransactionId => "transaction_id";
        public string Value => "value";
        public string Success => "success";
        public string Discount => "discount";
        public string ItemCategory2 => "item_category2";
        public string ItemCategory3 => "item_category3";
        public string ItemCategory4 => "item_category4";
        public string ItemCategory5 => "item_category5";
        public string ItemListId => "item_list_id";
        public string ItemListName => "item_list_name";
        public string Items => "items";
        public string PaymentType => "payment_type";
        public string ShippingTier => "shipping_tier";
        public string ListName => "list_name";
        public string OriginalPrice => "original_price";
        public string MarkdownItem => "markdown_item";
        public string MarkdownType => "markdown_type";
        public string Action => "action";
        public string ItemPressHold => "item_press_hold";
        public string StockStatus => "stock_status";
        public string ColourOptions => "colour_options";
        public string ColourOptionsType => "colour_options_type";
        public string ScreenViewName => "screen_name";
        public string ScreenViewClass => "screen_class";
        public string ScreenViewEvent => "screen_view";
        public string ChromeTabsSupported => "chrome_tabs_supported";
    }
}
