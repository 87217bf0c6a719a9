/*
 * Declares offset calculations for an item or a group within nested collections, from header and
 * row heights. Only the group variant takes a column count, which defaults to one.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IGroupedCollectionOffsetCalculationService
    {
        double GetOffsetForItem(int itemIndex, IEnumerable<IEnumerable<object>> items, double groupHeaderHeight, double rowHeight);

        double GetOffsetForGroup(int groupIndex, IEnumerable<IEnumerable<object>> items, double groupHeaderHeight, double rowHeight, int columnCount = 1);
    }
}
