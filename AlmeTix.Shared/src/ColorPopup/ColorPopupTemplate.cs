using Xamarin.Forms;

namespace AlmeTix.Shared.ColorPopup
{
    /// <summary>
    /// One row of the colour popup: the colour's image on the left, the row's own content (name,
    /// prices, stock note) beside it, and a tick while the colour is the selected one; an out-of-stock colour's image is dimmed. The screen
    /// reader reads AccessibilityLabel for the whole row.
    /// </summary>
    public class ColorPopupTemplate : ContentView
    {
        public static readonly BindableProperty ImageUrlProperty =
            BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(ColorPopupTemplate));

        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(ColorPopupTemplate), false);

        public static readonly BindableProperty InStockProperty =
            BindableProperty.Create(nameof(InStock), typeof(bool), typeof(ColorPopupTemplate), true);

        public static readonly BindableProperty AccessibilityLabelProperty =
            BindableProperty.Create(nameof(AccessibilityLabel), typeof(string), typeof(ColorPopupTemplate),
                propertyChanged: (b, o, n) => AutomationProperties.SetName((BindableObject)b, (string)n));

        public ColorPopupTemplate()
        {
            AutomationProperties.SetIsInAccessibleTree(this, true);
            ControlTemplate = new ControlTemplate(() =>
            {
                var image = new Image { WidthRequest = 60, HeightRequest = 80, Aspect = Aspect.AspectFill };
                image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageUrl), source: RelativeBindingSource.TemplatedParent));
                image.Triggers.Add(new DataTrigger(typeof(Image))
                {
                    Binding = new Binding(nameof(InStock), source: RelativeBindingSource.TemplatedParent),
                    Value = false,
                    Setters = { new Setter { Property = OpacityProperty, Value = 0.5 } },
                });

                var tick = new Image { Source = "tick", WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
                tick.SetBinding(IsVisibleProperty, new Binding(nameof(IsSelected), source: RelativeBindingSource.TemplatedParent));

                var grid = new Grid
                {
                    Padding = new Thickness(16, 8),
                    ColumnSpacing = 16,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                    },
                };
                grid.Children.Add(image, 0, 0);
                grid.Children.Add(new ContentPresenter(), 1, 0);
                grid.Children.Add(tick, 2, 0);
                return grid;
            });
        }

        public string ImageUrl
        {
            get => (string)GetValue(ImageUrlProperty);
            set => SetValue(ImageUrlProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public bool InStock
        {
            get => (bool)GetValue(InStockProperty);
            set => SetValue(InStockProperty, value);
        }

        public string AccessibilityLabel
        {
            get => (string)GetValue(AccessibilityLabelProperty);
            set => SetValue(AccessibilityLabelProperty, value);
        }
    }
}
