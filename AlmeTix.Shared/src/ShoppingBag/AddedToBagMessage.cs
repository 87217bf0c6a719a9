/*
 * Carries an add-to-bag outcome over the TinyMessenger hub: the success flag, the affected bag
 * items and the source context.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.ShoppingBag;

public class AddedToBagMessage : ITinyMessage
{
    public object Sender => null;
    public bool Success { get; }

    public IEnumerable<BagItem> BagItems { get; }

    public SourceContextType Source { get; }

    /// <summary>
    /// Source defaults to UnknownSource when the caller omits it.
    /// </summary>
    public AddedToBagMessage(bool hasAddedToBag, IEnumerable<BagItem> bagItems, SourceContextType source = SourceContextType.UnknownSource)
    {
        Success = hasAddedToBag;
        BagItems = bagItems;
        Source = source;
    }
}
