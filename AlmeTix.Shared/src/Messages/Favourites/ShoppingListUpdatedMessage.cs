/*
 * Reports the shopping list's new item count and the source context it came from. The count stays
 * settable, while the context is fixed at construction.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Messages.Favourites;

public class ShoppingListUpdatedMessage : ITinyMessage
{
    public ShoppingListUpdatedMessage(int shoppingListItemsCount, SourceContextType contextType)
    {
        ShoppingListItemsCount = shoppingListItemsCount;
        Context = contextType;
    }

    public object Sender { get; }
    public int ShoppingListItemsCount { get; set; }
    public SourceContextType Context { get; }
}
