/*
 * An item counts as flowers when its fulfilment type is "F" in any case; a null item or type gives
 * false.
 */
using System;
using AlmeTix.Shared.Models.PersonalisedItems;

namespace AlmeTix.Shared.Extensions
{
    public static class PersonalisedItemExtensions
    {
        public static bool IsFlowersItem(this PersonalisedItem item)
        {
            return item?.FulfilmentType?.Equals("F", StringComparison.OrdinalIgnoreCase) == true;
        }
    }
}
