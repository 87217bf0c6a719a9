/*
 * Carries the outcome of an add-to-bag action to event handlers: whether it succeeded, the bag
 * items involved, and the source context that started it.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Plp
{
    public class AddedToBagEventArgs : EventArgs
    {
        public bool Success { get; }
        public IEnumerable<BagItem> BagItems { get; }

        public SourceContextType Source { get; }

        public AddedToBagEventArgs(bool success, IEnumerable<BagItem> bagItems, SourceContextType source)
        {
            Success = success;
            BagItems = bagItems;
            Source = source;
        }
    }
}
