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
    }

    /// <summary>
    /// One of the visitor's shopping lists as the API lists them (ITrackingService).
    /// </summary>
    public class ShoppingListMetaData
    {
    }
}
