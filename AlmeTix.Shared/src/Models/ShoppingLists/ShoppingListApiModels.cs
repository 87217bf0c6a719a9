using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Models.ShoppingLists
{
    /// <summary>
    /// The shopping list API's answer to adding or removing an item (ITrackingService).
    /// </summary>
    public class ShoppingListResponse
    {
    }

    /// <summary>
    /// An item sent to the shopping list API to add it to a list (ITrackingService).
    /// </summary>
    public class FavouriteItem
    {
        public string ItemNumber { get; set; }
        public string OptionCode { get; set; }
    }

    /// <summary>
    /// One of the visitor's shopping lists as the API lists them (ITrackingService).
    /// </summary>
    public class ShoppingListMetaData
    {
        public int ListId { get; set; }
        public ShoppingListType ListType { get; set; }
        public int ItemCount { get; set; }
    }
}
