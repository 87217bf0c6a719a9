using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Pdp;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// The dots under the product images: one indicator a carousel item, made from
    /// IndicatorTemplate, styled with VideoItemStyle for a video and DefaultItemStyle otherwise;
    /// the one at Position is shown full and the others faded. The carousel whose IndicatorView
    /// this is gives it ItemsSource and Position.
    /// </summary>
    public class ImageCarouselIndicatorView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<ImageCarouselItem>), typeof(ImageCarouselIndicatorView),
                propertyChanged: (b, o, n) => ((ImageCarouselIndicatorView)b).UpdateIndicators());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(ImageCarouselIndicatorView), 0,
                propertyChanged: (b, o, n) => ((ImageCarouselIndicatorView)b).UpdateSelection());

        public ImageCarouselIndicatorView()
        {
            Orientation = StackOrientation.Horizontal;
        }

        public IEnumerable<ImageCarouselItem> ItemsSource
        {
            get => (IEnumerable<ImageCarouselItem>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public DataTemplate IndicatorTemplate { get; set; }

        public Style DefaultItemStyle { get; set; }

        public Style VideoItemStyle { get; set; }

        /// <summary>
        /// Makes the indicators again from the current items.
        /// </summary>
        public void UpdateIndicators()
        {
            Children.Clear();
            foreach (var item in ItemsSource ?? Enumerable.Empty<ImageCarouselItem>())
            {
                var indicator = (IndicatorTemplate?.CreateContent() as View) ?? new Image();
                indicator.Style = item.IsVideo ? VideoItemStyle : DefaultItemStyle;
                Children.Add(indicator);
            }

            UpdateSelection();
        }

        private void UpdateSelection()
        {
            for (var i = 0; i < Children.Count; i++)
            {
                Children[i].Opacity = i == Position ? 1 : 0.4;
            }
        }
    }
}
