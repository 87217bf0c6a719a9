using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Models.ShoppingList
{
    /// <summary>
    /// One row of the favourites page: a favourite (CellType NoNotification) or a notice.
    /// </summary>
    public class FavouriteCellItem
    {
        public FavouriteCellItem(ShoppingListItem shoppingListItem, FavouritesNotificationType cellType)
        {
            ShoppingListItem = shoppingListItem;
            CellType = cellType;
        }

        public ShoppingListItem ShoppingListItem { get; }
        public FavouritesNotificationType CellType { get; }
    }
}
