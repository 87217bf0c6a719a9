/*
 * Returns the full cell height for a list item and can be cleared.
 */
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpItemViewHeightCache
    {
        void ClearCache();
        double GetFullCellHeight(BasePlpItem plpItem);
    }
}
