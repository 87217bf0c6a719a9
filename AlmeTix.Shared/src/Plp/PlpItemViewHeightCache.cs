using System.Collections.Generic;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Full cell heights per item until the layout changes and the cache is cleared; an item with
    /// no height held gives 0, so the cell sizes itself.
    /// </summary>
    public class PlpItemViewHeightCache : IPlpItemViewHeightCache
    {
        private readonly Dictionary<BasePlpItem, double> _heights = new Dictionary<BasePlpItem, double>();

        public void ClearCache() => _heights.Clear();

        public double GetFullCellHeight(BasePlpItem plpItem)
            => plpItem != null && _heights.TryGetValue(plpItem, out var height) ? height : 0;
    }
}
