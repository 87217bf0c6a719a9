using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A row of small image chips, one for each image URL in Images (a product's colours).
    /// </summary>
    public class ImageChipsView : StackLayout
    {
        public const double ChipSize = 16;

        public static readonly BindableProperty ImagesProperty = BindableProperty.Create(nameof(Images), typeof(IReadOnlyList<string>), typeof(ImageChipsView), Array.Empty<string>(),
            propertyChanged: (bindable, oldValue, newValue) => ((ImageChipsView)bindable).AddChips());

        public ImageChipsView()
        {
            Orientation = StackOrientation.Horizontal;
            Spacing = 4;
        }

        public IReadOnlyList<string> Images
        {
            get => (IReadOnlyList<string>)GetValue(ImagesProperty);
            set => SetValue(ImagesProperty, value);
        }

        private void AddChips()
        {
            Children.Clear();
            foreach (var image in Images ?? Array.Empty<string>())
            {
                Children.Add(new Image { Source = image, WidthRequest = ChipSize, HeightRequest = ChipSize, Aspect = Aspect.AspectFill });
            }
        }
    }
}
