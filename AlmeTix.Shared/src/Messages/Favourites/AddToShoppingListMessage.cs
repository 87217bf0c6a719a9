/*
 * Requests that an item, named by item number and option code, be added to the shopping list of
 * the given type. All values are fixed at construction, and Sender stays null.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Messages.Favourites;

public class AddToShoppingListMessage : ITinyMessage
{
    public AddToShoppingListMessage(ShoppingListType listType, string itemNumber, string optionCode)
    {
        ShoppingListType = listType;
        ItemNumber = itemNumber;
        OptionCode = optionCode;
    }

    public object Sender { get; }
    public string ItemNumber { get; }
    public string OptionCode { get; }
    public ShoppingListType ShoppingListType { get; }
}
