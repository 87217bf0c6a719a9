using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Scroll offsets in a grouped list where every group has a header and its items fill rows
    /// of columnCount items.
    /// </summary>
    public class GroupedCollectionOffsetOffsetCalculationService : IGroupedCollectionOffsetCalculationService
    {
        /// <summary>
        /// The item is counted across all groups in order; its offset is the height of the groups
        /// before its own, its group's header and the rows above it (one item a row).
        /// </summary>
        public double GetOffsetForItem(int itemIndex, IEnumerable<IEnumerable<object>> items, double groupHeaderHeight, double rowHeight)
        {
            double offset = 0;
            var remaining = itemIndex;
            foreach (var group in items ?? Enumerable.Empty<IEnumerable<object>>())
            {
                var count = group?.Count() ?? 0;
                offset += groupHeaderHeight;
                if (remaining < count)
                {
                    return offset + remaining * rowHeight;
                }
                offset += count * rowHeight;
                remaining -= count;
            }
            return offset;
        }

        public double GetOffsetForGroup(int groupIndex, IEnumerable<IEnumerable<object>> items, double groupHeaderHeight, double rowHeight, int columnCount = 1)
        {
            var columns = Math.Max(1, columnCount);
            return (items ?? Enumerable.Empty<IEnumerable<object>>())
                .Take(groupIndex)
                .Sum(group => groupHeaderHeight + Math.Ceiling((group?.Count() ?? 0) / (double)columns) * rowHeight);
        }
    }
}
