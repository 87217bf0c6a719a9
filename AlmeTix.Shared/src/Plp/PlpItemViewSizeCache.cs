using System.Collections.Generic;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Works out a cell's size from its padding, image aspect ratio and the heights of its
    /// description and controls, once per width and layout until the width or column count
    /// changes.
    /// </summary>
    public class PlpItemViewSizeCache : IPlpItemViewSizeCache
    {
        private readonly Dictionary<(double, PlpItemViewLayout), PlpItemViewSize> _sizes = new Dictionary<(double, PlpItemViewLayout), PlpItemViewSize>();
        private double _width;
        private int _columnCount;

        public void ResetCache(double width, int columnCount)
        {
            if (width != _width || columnCount != _columnCount)
            {
                _width = width;
                _columnCount = columnCount;
                ClearCache();
            }
        }

        public void ClearCache() => _sizes.Clear();

        public PlpItemViewSize GetSizeForWidth(double width, IPlpItemView itemView)
        {
            var key = (width, itemView.ItemViewLayout);
            if (!_sizes.TryGetValue(key, out var size))
            {
                var padding = itemView.Padding;
                var ratio = itemView.ImageAspectRatio;
                var imageHeight = (width - padding.HorizontalThickness) * ratio.Height / ratio.Width;
                size = new PlpItemViewSize(width, imageHeight, padding.VerticalThickness + imageHeight + itemView.DescriptionHeight + itemView.ControlsHeight);
                _sizes[key] = size;
            }

            return size;
        }
    }
}
