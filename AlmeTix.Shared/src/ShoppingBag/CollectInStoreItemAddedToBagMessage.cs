/*
 * Carries a collect-in-store add-to-bag outcome over the TinyMessenger hub: the success flag, the
 * affected bag items and a response message.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.ShoppingBag;

public class CollectInStoreItemAddedToBagMessage : ITinyMessage
{
    public object Sender => null;
    public bool Success { get; }
    public IEnumerable<BagItem> BagItems { get; }
    /// <summary>
    /// Unlike the other members, this one stays settable after construction.
    /// </summary>
    public string BagAddedResponseMessage { get; set; }

    public CollectInStoreItemAddedToBagMessage(bool success, IEnumerable<BagItem> bagItems, string bagAddedResponseMessage)
    {
        Success = success;
        BagItems = bagItems;
        BagAddedResponseMessage = bagAddedResponseMessage;
    }
}
