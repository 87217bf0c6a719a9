/*
 * Builds, for RecommendationPage, the template that draws one product item: an image, bold title,
 * description and price stacked vertically, then a horizontal row repeating description and price
 * in compact form, with a tap running the item's selection command.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        private static DataTemplate CreateProductItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The command is resolved against each item's binding context, which the
                // recognizer takes from the layout it is added to below.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(RecommendationListItemProduct.ItemSelectedCommand));

                var productImage = new Image { Aspect = Aspect.AspectFit };
                // These dotted paths need the context to expose Feed; a null Feed just leaves the
                // fields empty.
                productImage.SetBinding(Image.SourceProperty, "Feed.ProductImage");

                var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
                titleLabel.SetBinding(Label.TextProperty, "Feed.ProductTitle");

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, "Feed.Description");

                var priceLabel = new Label();
                priceLabel.SetBinding(Label.TextProperty, "Feed.FormattedPrice");

                // The description is kept to one line and truncated at the end, so the compact row
                // stays one line high.
                var compactDescriptionLabel = new Label { MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation };
                compactDescriptionLabel.SetBinding(Label.TextProperty, "Feed.Description");

                var compactPriceLabel = new Label();
                compactPriceLabel.SetBinding(Label.TextProperty, "Feed.FormattedPrice");

                var layout = new StackLayout
                {
                    Children =
                    {
                        productImage,
                        titleLabel,
                        descriptionLabel,
                        priceLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { compactDescriptionLabel, compactPriceLabel }
                        }
                    }
                };
                // Attaching the recognizer to the outer stack rather than to a child is what makes
                // the whole item tappable.
                layout.GestureRecognizers.Add(tapGesture);

                return layout;
            });
        }
    }
}
