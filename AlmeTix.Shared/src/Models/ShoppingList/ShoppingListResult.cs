using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models.ShoppingLists;

namespace AlmeTix.Shared.Models.ShoppingList
{
    /// <summary>
    /// A customer's shopping list as the tracking service returns it, and the list limit.
    /// </summary>
    public class ShoppingListResult
    {
        public int MaximumLimit { get; set; }
        public List<ShoppingListItem> ShoppingListItems { get; set; } = new List<ShoppingListItem>();
        public List<ShoppingListMetaData> ShoppingLists { get; set; } = new List<ShoppingListMetaData>();

        /// <summary>
        /// A list with no items, for a customer who has none.
        /// </summary>
        public static ShoppingListResult EmptyShoppingListResult()
        {
            return new ShoppingListResult();
        }

        /// <summary>
        /// Adds the item unless the same item and option is already in the list; false when it is.
        /// </summary>
        public bool AddToShoppingList(ShoppingListItem item)
        {
            if (ShoppingListItems.Any(i => IsSame(i, item.ItemNumber, item.OptionCode)))
            {
                return false;
            }

            ShoppingListItems.Add(item);
            return true;
        }

        /// <summary>
        /// Removes the list's item of that number and option and gives it back; null when there is none.
        /// </summary>
        public ShoppingListItem RemoveToShoppingList(string itemNumber, string optionCode, int listId)
        {
            var item = ShoppingListItems.Find(i => i.ListId == listId && IsSame(i, itemNumber, optionCode));
            ShoppingListItems.Remove(item);
            return item;
        }

        /// <summary>
        /// Splits the items of the list into those with an item number and those without.
        /// </summary>
        public void SeparateOutInvalidItems(int listId, out List<ShoppingListItem> validItems, out List<ShoppingListItem> invalidItems)
        {
            var items = ShoppingListItems.Where(i => i.ListId == listId).ToList();
            validItems = items.Where(i => !string.IsNullOrEmpty(i.ItemNumber)).ToList();
            invalidItems = items.Except(validItems).ToList();
        }

        /// <summary>
        /// True when the server's list of the type holds another number of items than this one, or
        /// is not the list held here.
        /// </summary>
        public bool IsShoppingListOutOfSync(List<ShoppingListMetaData> metaData, ShoppingListType shoppingListType)
        {
            var serverList = metaData.Find(m => m.ListType == shoppingListType);
            if (serverList == null)
            {
                return ShoppingListItems.Count > 0;
            }

            return ShoppingLists?.Any(l => l.ListId == serverList.ListId) != true
                || ShoppingListItems.Count(i => i.ListId == serverList.ListId) != serverList.ItemCount;
        }

        private static bool IsSame(ShoppingListItem item, string itemNumber, string optionCode)
            => ItemCodeComparer.Default.Equals(item.ItemNumber, itemNumber) && item.OptionCode == optionCode;
    }
}
