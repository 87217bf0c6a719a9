using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// A row of colour chips for a product list tile, one per colour, ItemSpacing apart. The chip
    /// at SelectedPosition is outlined; tapping a chip selects it (two-way, so the tile's image
    /// carousel follows).
    /// </summary>
    public class SwatchCollectionView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<PlpItemColor>), typeof(SwatchCollectionView),
                propertyChanged: (b, o, n) => ((SwatchCollectionView)b).BuildChips());

        public static readonly BindableProperty ItemSpacingProperty =
            BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(SwatchCollectionView), 6d,
                propertyChanged: (b, o, n) => ((SwatchCollectionView)b).Spacing = (double)n);

        public static readonly BindableProperty SelectedPositionProperty =
            BindableProperty.Create(nameof(SelectedPosition), typeof(int), typeof(SwatchCollectionView), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SwatchCollectionView)b).UpdateSelection());

        private const double ChipSize = 24;

        public SwatchCollectionView()
        {
            Orientation = StackOrientation.Horizontal;
            Spacing = ItemSpacing;
        }

        public IEnumerable<PlpItemColor> ItemsSource
        {
            get => (IEnumerable<PlpItemColor>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public double ItemSpacing
        {
            get => (double)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public int SelectedPosition
        {
            get => (int)GetValue(SelectedPositionProperty);
            set => SetValue(SelectedPositionProperty, value);
        }

        private void BuildChips()
        {
            Children.Clear();
            var index = 0;
            foreach (var color in ItemsSource ?? Enumerable.Empty<PlpItemColor>())
            {
                var position = index++;
                var chip = new Frame
                {
                    Padding = 1,
                    HasShadow = false,
                    CornerRadius = (float)(ChipSize / 2),
                    IsClippedToBounds = true,
                    WidthRequest = ChipSize,
                    HeightRequest = ChipSize,
                    Content = new Image { Source = color.ImageUrl, Aspect = Aspect.AspectFill },
                };
                AutomationProperties.SetName(chip, color.Name);
                chip.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedPosition = position) });
                Children.Add(chip);
            }

            UpdateSelection();
        }

        private void UpdateSelection()
        {
            for (var i = 0; i < Children.Count; i++)
            {
                ((Frame)Children[i]).BorderColor = i == SelectedPosition ? Color.Black : Color.Transparent;
            }
        }
    }
}
