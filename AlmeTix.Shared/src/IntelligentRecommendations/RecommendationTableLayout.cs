using System;
using System.Collections;
using System.Linq;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    /// <summary>
    /// The stacked recommendations: one cell per item of ItemsSource, made from the template that
    /// ItemTemplateSelector picks for it (the item is the cell's binding context), in rows of as many
    /// columns as recommendation images (Metrics.ImageWidth) fit the width. A row is as tall as its
    /// tallest cell; cells size their images by ImageRatio.
    /// </summary>
    public class RecommendationTableLayout : Layout<View>
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(RecommendationTableLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((RecommendationTableLayout)bindable).CreateCells());

        private readonly IRecommendationMetrics _metrics = new RecommendationMetrics();
        private DataTemplate _itemTemplateSelector;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplateSelector
        {
            get => _itemTemplateSelector;
            set
            {
                _itemTemplateSelector = value;
                CreateCells();
            }
        }

        public AspectRatio ImageRatio => _metrics.ImageRatio;

        private void CreateCells()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplateSelector == null)
                return;

            foreach (var item in ItemsSource)
            {
                var template = ItemTemplateSelector is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplateSelector;
                if (template?.CreateContent() is View cell)
                {
                    cell.BindingContext = item;
                    Children.Add(cell);
                }
            }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var height = ArrangeRows(0, 0, widthConstraint, false, out var width);
            return new SizeRequest(new Size(width, height));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            ArrangeRows(x, y, width, true, out _);
        }

        /// <summary>Measures (and with layout, places) the cells row by row; returns the table's height.</summary>
        private double ArrangeRows(double x, double y, double width, bool layout, out double usedWidth)
        {
            var imageWidth = Math.Max(_metrics.ImageWidth, 1);
            var columns = double.IsInfinity(width) ? 1 : Math.Max(1, (int)(width / imageWidth));
            var cellWidth = double.IsInfinity(width) ? imageWidth : width / columns;
            usedWidth = columns * cellWidth;

            var top = y;
            for (var first = 0; first < Children.Count; first += columns)
            {
                var cells = Children.Skip(first).Take(columns).ToList();
                var rowHeight = cells.Max(cell => cell.Measure(cellWidth, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height);
                if (layout)
                {
                    for (var i = 0; i < cells.Count; i++)
                        LayoutChildIntoBoundingRegion(cells[i], new Rectangle(x + i * cellWidth, top, cellWidth, rowHeight));
                }

                top += rowHeight;
            }

            return top - y;
        }
    }
}
