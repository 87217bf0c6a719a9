/*
 * Holds fixed strings for the sale-event feature: group search parameters, path prefixes,
 * sale-mode colours, service base addresses, image-path keys and analytics names.
 */
namespace AlmeTix.Shared.SaleEvent
{
    public static class Constants
    {
        // Group Search Parameters
        public const string ChannelCode = "NEXT_UK";
        /// <summary>
        /// Both position values are strings, one holding digit text and one a keyword, so they must
        /// be compared as text.
        /// </summary>
        public const string DepartmentPosition = "0";
        public const string DepartmentLastPosition = "last";
        public const string EnvironmentCode = "LIVE";
        public const string ProviderCode = "NEXT";

        // Urls
        public const string SearchUrlPrefix = "/search";
        /// <summary>
        /// Colour values are six-digit hex RGB strings. They sit under the Urls heading even though
        /// they are not paths.
        /// </summary>
        public const string SaleModePrimaryColor = "#6F1A6C";
        public const string SaleModeDepartmentTextColor = "#FFFFFF";
        public const string SaleModeTabBarItemUnselectedTintColor = "#BDBDBD";
        public const string GoldTextColor = "#EBBD74";

        public const string DepartmentUrlPrefix = "/event";
        public const string AnalyticsPlpEvent = "SALE_PLP";

        public const string SlotManagementText = "Slot Management";

        public const string RegisterSlot = "account/register/slot";

        // URL

        public const string AdminServiceBaseUrl = "https://sale-admin.shop.example/api/";        
        /// <summary>
        /// The search and order bases share a host. Only the order base lacks the api/ segment, so
        /// the same relative path resolves differently against each.
        /// </summary>
        public const string SearchServiceBaseUrl = "https://sale.shop.example/api/";
        public const string OrderServiceBaseUrl = "https://sale.shop.example/";

        // Image data reference
        public const string TitleImagePath = "TitleImagePath";
        /// <summary>
        /// Each image key's value equals its own constant name.
        /// </summary>
        public const string HomePreviewBookSlotImagePath = "HomePreviewBookSlotImagePath";
        public const string HomePreviewEditSlotImagePath = "HomePreviewEditSlotImagePath";
        public const string HomePreviewShopNowImagePath = "HomePreviewShopNowImagePath";
        public const string SearchShopNowImagePath = "SearchShopNowImagePath";
        public const string MenuPromotionalImagePath = "MenuPromotionalImagePath";

        // Analytics constants
        public const string ItemSaleEvent = "item_sale_event";
        /// <summary>
        /// The analytics names mix snake_case keys with the capitalised Booking value.
        /// </summary>
        public const string SaleStatus = "sale_status";
        public const string Origin = "origin";
        public const string Booking = "Booking";
    }
}
