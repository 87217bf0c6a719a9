/*
 * Updates accessibility labels for a whole sequence of list products or for a single product.
 */
using AlmeTix.Shared.Plp.Item;
using System.Collections.Generic;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpAccessibilityService
    {
        void UpdateAccessibilityLabels(IEnumerable<DefaultPlpItem> products);
        void UpdateAccessibilityLabel(DefaultPlpItem product);
    }
}
