using System.Collections.Generic;

namespace AlmeTix.Shared.Models.ShoppingList
{
    /// <summary>
    /// A customer's shopping list as the tracking service returns it, and the list limit.
    /// </summary>
    public class ShoppingListResult
    {
        public int MaximumLimit { get; set; }
        public List<ShoppingListItem> ShoppingListItems { get; set; } = new List<ShoppingListItem>();

        /// <summary>
        /// A list with no items, for a customer who has none.
        /// </summary>
        public static ShoppingListResult EmptyShoppingListResult()
        {
            return new ShoppingListResult();
        }
    }
}
