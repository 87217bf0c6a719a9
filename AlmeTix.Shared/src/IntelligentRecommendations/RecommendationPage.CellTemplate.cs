/*
 * Builds in code the visual tree for one recommendation cell: a tappable vertical stack holding an
 * aspect-ratio image, a title, and a bottom block with an optional description and a price. Most
 * bindings resolve against the cell's own binding context, whose Feed supplies product data. The
 * image ratio is read from an enclosing RecommendationTableLayout, and description visibility from
 * the nearest RecommendationViewModel context. The private helpers build the fixed visual states,
 * pick the relative-binding mode for an ancestor type, and fetch translated accessibility names.
 */
using System;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        private sealed partial class RecommendationCellTemplate
        {
            internal object LoadDataTemplate()
            {
                var outerStackLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    AutomationId = "RecommendationCell"
                };

                // Binding the parameter to "." passes the tapped item itself to
                // ItemSelectedCommand, which is resolved on that same item context.
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ItemSelectedCommand");
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                outerStackLayout.GestureRecognizers.Add(tapGestureRecognizer);

                // Every common state sets the same white background, so selecting or focusing the
                // cell leaves its look unchanged.
                var commonStates = new VisualStateGroup { Name = "CommonStates" };
                commonStates.States.Add(CreateWhiteBackgroundState("Normal"));
                commonStates.States.Add(CreateWhiteBackgroundState("Selected"));
                commonStates.States.Add(CreateWhiteBackgroundState("Focused"));
                VisualStateManager.GetVisualStateGroups(outerStackLayout).Add(commonStates);

                // The wrapper sizes the image from ImageRatio taken from the enclosing table
                // layout, so every cell shares one ratio.
                var imageContentView = new Controls.AspectRatioContentView { Margin = new Thickness(8, 0) };
                imageContentView.SetBinding(
                    Controls.AspectRatioContentView.AspectRatioProperty,
                    new Binding("ImageRatio", source: FindAncestor(typeof(RecommendationTableLayout))));
                var recommendationImage = new RecommendationImage();
                recommendationImage.SetBinding(RecommendationImage.RecommendationImageSourceProperty, "Feed.ProductImage");
                imageContentView.Content = recommendationImage;
                outerStackLayout.Children.Add(imageContentView);

                var titleLabel = new Controls.LabelWithLineSpacing { Margin = new Thickness(8, 0) };
                titleLabel.SetBinding(Label.TextProperty, "Feed.ProductTitle");
                titleLabel.AutomationId = "RecommendationTitle";
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "PdpIntelRecsCollectionViewCellTitleLabelStyle");
                outerStackLayout.Children.Add(titleLabel);

                // EndAndExpand pushes the description and price to the bottom of the cell even
                // when titles differ in length.
                var detailsStackLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Margin = new Thickness(8, 0)
                };

                // Visibility comes from the view model found among ancestors, not from the item,
                // so one flag hides all descriptions.
                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("ShowItemDescription", source: FindAncestor(typeof(RecommendationViewModel))));
                descriptionLabel.SetBinding(Label.TextProperty, "Feed.Description");
                // The screen reader hears the translated name, while the help text repeats the
                // bound description value.
                AutomationProperties.SetIsInAccessibleTree(descriptionLabel, true);
                AutomationProperties.SetName(descriptionLabel, Translate("Description"));
                descriptionLabel.SetBinding(AutomationProperties.HelpTextProperty, "Feed.Description");
                descriptionLabel.SetDynamicResource(VisualElement.StyleProperty, "PdpIntelRecsCollectionViewCellDescriptionLabelStyle");
                detailsStackLayout.Children.Add(descriptionLabel);

                var priceLabel = new Label();
                priceLabel.SetBinding(Label.TextProperty, "Feed.FormattedPrice");
                AutomationProperties.SetIsInAccessibleTree(priceLabel, true);
                AutomationProperties.SetName(priceLabel, Translate("Price"));
                priceLabel.SetBinding(AutomationProperties.HelpTextProperty, "Feed.FormattedPrice");
                priceLabel.SetDynamicResource(VisualElement.StyleProperty, "PdpIntelRecsCollectionViewCellPriceLabelStyle");
                detailsStackLayout.Children.Add(priceLabel);

                outerStackLayout.Children.Add(detailsStackLayout);
                return outerStackLayout;
            }

            /// <summary>
            /// Builds a state named as given whose only setter paints the element white.
            /// </summary>
            private static VisualState CreateWhiteBackgroundState(string name)
            {
                var state = new VisualState { Name = name };
                state.Setters.Add(new Setter
                {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = Color.White
                });
                return state;
            }

            /// <summary>
            /// Element types are matched by walking the visual tree for that element; other types
            /// are matched against ancestors' BindingContext. For example,
            /// RecommendationTableLayout gets FindAncestor only if it derives from Element.
            /// </summary>
            private static RelativeBindingSource FindAncestor(Type ancestorType)
            {
                var mode = typeof(Element).IsAssignableFrom(ancestorType)
                    ? RelativeBindingSourceMode.FindAncestor
                    : RelativeBindingSourceMode.FindAncestorBindingContext;
                return new RelativeBindingSource(mode, ancestorType);
            }

            /// <summary>
            /// Runs the XAML translate extension directly, passing a null service provider, so
            /// code-built labels use the same translation path as markup.
            /// </summary>
            private static string Translate(string text)
            {
                return ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);
            }
        }
    }

}
