/*
 * Asks to show the shopping bag, optionally scrolling to one item or marking it as coming from a
 * branch link. Item and IsFromBranchLink are public fields.
 */
using TinyMessenger;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Messages;

public class ViewShoppingBagMessage : ITinyMessage
{
    public ViewShoppingBagMessage(MobileShoppingBagItem itemToScrollTo)
    {
        Item = itemToScrollTo;
    }
    
    public ViewShoppingBagMessage()
    {
        Item = null;
    }
    
    public ViewShoppingBagMessage(bool branchLink)
    {
        IsFromBranchLink = branchLink;
        Item = null;
    }

    public object Sender { get; }
    public MobileShoppingBagItem Item;
    public bool IsFromBranchLink;
}
