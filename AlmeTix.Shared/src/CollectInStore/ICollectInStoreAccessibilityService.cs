/*
 * Updates accessibility labels across a sequence of store detail rows.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.CollectInStore
{
    public interface ICollectInStoreAccessibilityService
    {
        void UpdateAccessibilityLabels(IEnumerable<StoreDetailsRow> storeDetails);
    }
}
