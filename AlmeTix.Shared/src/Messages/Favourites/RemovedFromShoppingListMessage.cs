/*
 * Reports that one shopping list item was removed, passing the item itself as a read-only
 * reference.
 */
using TinyMessenger;
using AlmeTix.Shared.Models.ShoppingList;

namespace AlmeTix.Shared.Messages.Favourites;

public class RemovedFromShoppingListMessage : ITinyMessage
{
    public RemovedFromShoppingListMessage(ShoppingListItem item)
    {
        Item = item;
    }

    public object Sender { get; }
    public ShoppingListItem Item { get; }
}
