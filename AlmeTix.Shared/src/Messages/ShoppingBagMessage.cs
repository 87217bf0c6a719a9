/*
 * Reports bag items that were added, copying the given sequence into a new list. The parameterless
 * form leaves ItemsAdded null.
 */
using System.Collections.Generic;
using System.Linq;
using TinyMessenger;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Messages;

public class ShoppingBagMessage : ITinyMessage
{
    public ShoppingBagMessage(IEnumerable<BagItem> items)
    {
        // ToList throws on a null sequence.
        ItemsAdded = items.ToList();
    }

    public ShoppingBagMessage()
    {
        ItemsAdded = null;
    }
    
    public object Sender { get; }
    
    public List<BagItem> ItemsAdded { get; set; }
}
