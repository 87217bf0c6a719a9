/*
 * ResetCache takes the width and column count, ClearCache takes nothing, and GetSizeForWidth
 * returns a size for a width and an IPlpItemView.
 */
using AlmeTix.Shared.Plp;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpItemViewSizeCache
    {
        void ResetCache(double width, int columnCount);

        void ClearCache();

        PlpItemViewSize GetSizeForWidth(double width, IPlpItemView itemView);
    }
}
