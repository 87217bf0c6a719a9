/*
 * Menu strings held as constants: a cell identifier, tab bar action names, section keys, image
 * names and two English texts. Being const, each value is copied into every assembly that uses it
 * when that assembly is compiled, so a changed value needs those assemblies rebuilt.
 */
namespace AlmeTix.Shared.Constants
{
    public static class NewMenuLayout
    {
        public const string WhitePrimaryNavCell = "PrimaryNavCollectionViewCellWhite";
        public const string TabBarAccountAction = "TabBar_Account";
        public const string TabBarBookAction = "TabBar_Book";
        public const string ExistingMenu = "Existing Menu";
        public const string Brands = "Brands";
        public const string FallbackImagePrefix = "nml_fallback_";
        public const string PlaceholderImage = "nml_logo";
        public const string NewInImage = "new-in-nav-icon-gel";
        public const string StorefrontIcon = "menu_storefront_icon";
        public const string MissionLinks = "mission_links";
        public const string NewIn = "new_in";
        public const string PersonalisedCategory = "personalised_category";

        /// <summary>
        /// Unlike the keys above, these two values read as English display sentences rather than
        /// identifiers.
        /// </summary>
        public const string RecentSearchesText = "There are no recent searches stored";
        public const string RecentSearchesHeaderText = "Recent Searches";
        public const string Storefront = "Storefront";
        public const string MissionBlocks = "mission_blocks";
        public const string SaleEventBanner = "sale_event_banner";
    }
}
