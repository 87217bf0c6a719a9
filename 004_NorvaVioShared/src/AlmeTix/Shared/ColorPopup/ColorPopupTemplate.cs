using Xamarin.Forms;

namespace AlmeTix.Shared.ColorPopup
{
    /// <summary>
    /// Row of the colour popup: the colour's image beside the brand's own content. The row owns
    /// the selection mark, the out-of-stock fade of the image and the accessible name; the content
    /// set in XAML shows the texts.
    /// </summary>
    public class ColorPopupTemplate : ContentView
    {
        public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(ColorPopupTemplate), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ColorPopupTemplate)bindable)._image.Source = (string)newValue);

        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(ColorPopupTemplate), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ColorPopupTemplate)bindable)._selectedIndicator.IsVisible = (bool)newValue);

        public static readonly BindableProperty InStockProperty = BindableProperty.Create(nameof(InStock), typeof(bool), typeof(ColorPopupTemplate), true,
            propertyChanged: (bindable, oldValue, newValue) => ((ColorPopupTemplate)bindable)._image.Opacity = (bool)newValue ? 1d : 0.5d);

        public static readonly BindableProperty AccessibilityLabelProperty = BindableProperty.Create(nameof(AccessibilityLabel), typeof(string), typeof(ColorPopupTemplate), null,
            propertyChanged: (bindable, oldValue, newValue) => AutomationProperties.SetName(bindable, (string)newValue));

        private readonly Image _image;
        private readonly BoxView _selectedIndicator;

        public ColorPopupTemplate()
        {
            _image = new Image
            {
                Aspect = Aspect.AspectFit,
                WidthRequest = 48,
                HeightRequest = 64,
                VerticalOptions = LayoutOptions.Center
            };
            AutomationProperties.SetIsInAccessibleTree(_image, false);

            _selectedIndicator = new BoxView
            {
                Color = Color.Black,
                WidthRequest = 4,
                IsVisible = false
            };

            AutomationProperties.SetIsInAccessibleTree(this, true);

            // The XAML content goes into the presenter, next to the image this row draws itself.
            ControlTemplate = new ControlTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(0, 8, 16, 8),
                    ColumnSpacing = 16,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                grid.Children.Add(_selectedIndicator, 0, 0);
                grid.Children.Add(_image, 1, 0);
                grid.Children.Add(new ContentPresenter(), 2, 0);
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
