/*
 * Builds a "find something similar" tile entirely in code: a tappable grid holding a grey card
 * with a framed image, a translated prompt and a "View More" button. Colours and fonts come from
 * FindResource, which checks this view's resources before the application's. Tapping anywhere on
 * the tile runs the item's ItemSelectedCommand with the item itself as parameter. The image's
 * shape follows the ratio exposed by Root rather than by the item.
 */
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        /// <summary>
        /// Resolves a resource key against this view's own dictionary first, so local overrides
        /// win. Otherwise it reads the application dictionary, where a missing key is not handled
        /// here.
        /// </summary>
        private object FindResource(string key)
        {
            // Resources may be unset on this view, so it is checked before lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private View CreateFindSimilarItemView()
        {
            var root = new Grid();

            var tap = new TapGestureRecognizer();
            // Both bindings resolve against the tile's BindingContext, the recommended item. The
            // command is the item's ItemSelectedCommand, and "." passes the item itself as the
            // parameter.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemSelectedCommand"));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            root.GestureRecognizers.Add(tap);

            var background = new Grid
            {
                Margin = new Thickness(8, 0, 8, 20),
                BackgroundColor = (Color)FindResource("Grey100Color")
            };

            var stack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 12
            };

            var imageFrame = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                Padding = new Thickness(4)
            };

            var scaledLayout = new RecommendationScaledLayout();
            // Shrinks the image content to 0.75 of its laid-out size inside the white frame.
            scaledLayout.SetValue(RecommendationScaledLayout.ScalingFactorProperty, 0.75);

            var aspectRatioView = new AspectRatioContentView();
            // Binds to Root instead of the item, so every tile shares the page-wide image ratio.
            aspectRatioView.SetBinding(AspectRatioContentView.AspectRatioProperty, new Binding("Metrics.ImageRatio", source: Root));

            var image = new RecommendationImage();
            image.SetBinding(RecommendationImage.RecommendationImageSourceProperty, new Binding("ImageUrl"));

            aspectRatioView.Content = image;
            scaledLayout.Children.Add(aspectRatioView);
            imageFrame.Children.Add(scaledLayout);

            var imageContainer = new Grid();
            imageContainer.Children.Add(imageFrame);
            stack.Children.Add(imageContainer);

            var promptLabel = new Label
            {
                Margin = new Thickness(5, 0),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = (OnPlatform<string>)FindResource("FontMedium"),
                Text = ((IMarkupExtension<string>)new TranslateExtension { Text = "Looking for something similar?" }).ProvideValue(null)
            };
            // Font size comes as a binding from the extension, so it can follow size changes after
            // creation.
            promptLabel.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<BindingBase>)new DynamicFontSizeExtension { Size = 9 }).ProvideValue(null));
            stack.Children.Add(promptLabel);

            var viewMoreButton = new Button
            {
                InputTransparent = true,
                Padding = new Thickness(10, 3),
                HeightRequest = 24,
                CornerRadius = 12,
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.Center,
                BorderColor = (Color)FindResource("SecondaryMainColor"),
                BackgroundColor = (Color)FindResource("BackgroundPaperColor"),
                FontFamily = (OnPlatform<string>)FindResource("FontBold"),
                TextColor = (Color)FindResource("SecondaryMainColor"),
                Text = ((IMarkupExtension<string>)new TranslateExtension { Text = "View More" }).ProvideValue(null)
            };
            viewMoreButton.SetBinding(Button.FontSizeProperty, ((IMarkupExtension<BindingBase>)new DynamicFontSizeExtension { Size = 10 }).ProvideValue(null));
            stack.Children.Add(viewMoreButton);

            background.Children.Add(stack);
            root.Children.Add(background);

            return root;
        }
    }
}
