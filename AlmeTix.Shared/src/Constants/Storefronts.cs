/*
 * Event names for the menu and for the mission, subcategory and category storefronts.
 */
namespace AlmeTix.Shared.Constants
{
    public class Storefronts
    {
        public const string MenuEventName = "menu";
        public const string MissionEventName = "mission storefront";
        public const string SubCategoryEventName = "subcategory storefront";
        public const string CategoryEventName = "category storefront";
    }
}
