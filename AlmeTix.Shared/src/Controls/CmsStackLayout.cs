using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// Lays its items out in rows of ColumnCount columns, each item built from ItemTemplate.
    /// Columns share the width equally, or by ColumnWidthPercentages when given; a row is as tall
    /// as its tallest item.
    /// </summary>
    public class CmsStackLayout : Layout<View>
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CmsStackLayout), null, propertyChanged: OnItemsChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CmsStackLayout), null, propertyChanged: OnItemsChanged);

        public static readonly BindableProperty ColumnCountProperty =
            BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(CmsStackLayout), 1, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty HorizontalSpacingProperty =
            BindableProperty.Create(nameof(HorizontalSpacing), typeof(double), typeof(CmsStackLayout), 0d, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty VerticalSpacingProperty =
            BindableProperty.Create(nameof(VerticalSpacing), typeof(double), typeof(CmsStackLayout), 0d, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty ColumnWidthPercentagesProperty =
            BindableProperty.Create(nameof(ColumnWidthPercentages), typeof(IList<double>), typeof(CmsStackLayout), null, propertyChanged: OnLayoutChanged);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int ColumnCount
        {
            get => (int)GetValue(ColumnCountProperty);
            set => SetValue(ColumnCountProperty, value);
        }

        public double HorizontalSpacing
        {
            get => (double)GetValue(HorizontalSpacingProperty);
            set => SetValue(HorizontalSpacingProperty, value);
        }

        public double VerticalSpacing
        {
            get => (double)GetValue(VerticalSpacingProperty);
            set => SetValue(VerticalSpacingProperty, value);
        }

        public IList<double> ColumnWidthPercentages
        {
            get => (IList<double>)GetValue(ColumnWidthPercentagesProperty);
            set => SetValue(ColumnWidthPercentagesProperty, value);
        }

        private int Columns => Math.Max(1, ColumnCount);

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var width = double.IsInfinity(widthConstraint) ? 0d : widthConstraint;
            var contentWidth = Math.Max(0d, width - Padding.HorizontalThickness);
            var height = Padding.VerticalThickness + RowHeights(contentWidth).Sum() + VerticalSpacing * Math.Max(0, RowCount - 1);
            return new SizeRequest(new Size(width, height));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var widths = ColumnWidths(width);
            var rowHeights = RowHeights(width);
            var top = y;
            for (var row = 0; row < rowHeights.Count; row++)
            {
                var left = x;
                for (var column = 0; column < Columns; column++)
                {
                    var index = row * Columns + column;
                    if (index >= Children.Count)
                    {
                        break;
                    }

                    LayoutChildIntoBoundingRegion(Children[index], new Rectangle(left, top, widths[column], rowHeights[row]));
                    left += widths[column] + HorizontalSpacing;
                }

                top += rowHeights[row] + VerticalSpacing;
            }
        }

        private int RowCount => (Children.Count + Columns - 1) / Columns;

        private IReadOnlyList<double> ColumnWidths(double width)
        {
            var available = Math.Max(0d, width - HorizontalSpacing * (Columns - 1));
            var percentages = ColumnWidthPercentages;
            if (percentages != null && percentages.Count == Columns && percentages.Sum() > 0)
            {
                var total = percentages.Sum();
                return percentages.Select(p => available * p / total).ToList();
            }

            return Enumerable.Repeat(available / Columns, Columns).ToList();
        }

        private List<double> RowHeights(double width)
        {
            var widths = ColumnWidths(width);
            var heights = new List<double>();
            for (var row = 0; row < RowCount; row++)
            {
                double rowHeight = 0;
                for (var column = 0; column < Columns; column++)
                {
                    var index = row * Columns + column;
                    if (index >= Children.Count)
                    {
                        break;
                    }

                    var child = Children[index];
                    if (child.IsVisible)
                    {
                        rowHeight = Math.Max(rowHeight, child.Measure(widths[column], double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height);
                    }
                }

                heights.Add(rowHeight);
            }

            return heights;
        }

        private void BuildChildren()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                if (template?.CreateContent() is View view)
                {
                    view.BindingContext = item;
                    Children.Add(view);
                }
            }
        }

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (CmsStackLayout)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= layout.OnCollectionChanged;
            }

            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += layout.OnCollectionChanged;
            }

            layout.BuildChildren();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildChildren();

        private static void OnLayoutChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CmsStackLayout)bindable).InvalidateLayout();
        }
    }

    /// <summary>
    /// Reads "30,70" (percent per column) as a list of numbers for ColumnWidthPercentages; empty or
    /// unreadable text gives null, so columns share the width equally.
    /// </summary>
    public class PercentageListValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is not string text || string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var values = new List<double>();
            foreach (var part in text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!double.TryParse(part.Trim().TrimEnd('%'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number))
                {
                    return null;
                }

                values.Add(number);
            }

            return values;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
