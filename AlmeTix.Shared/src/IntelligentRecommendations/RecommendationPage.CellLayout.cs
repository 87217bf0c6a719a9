/*
 * Builds the visual cell for one recommendation item in code. The cell is a vertical stack holding
 * an image, a title, and a bottom group with the description and the price. Tapping the cell runs
 * the item's selection command. Item content binds to each cell's binding context, while image and
 * text widths come from the shared Metrics on Root. Label styles are looked up in the page's
 * resources first, then the application's, and accessibility names are localized through
 * TranslateExtension.
 */
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        private StackLayout LoadDataTemplate()
        {
            var cell = new StackLayout { AutomationId = "RecommendationCell" };
            var tapGestureRecognizer = new TapGestureRecognizer();
            // This binding has no source, so it resolves ItemSelectedCommand on the cell's own
            // binding context.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemSelectedCommand"));
            // The "." path passes the whole binding context as the command parameter, so the
            // handler receives the tapped item itself.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            cell.GestureRecognizers.Add(tapGestureRecognizer);

            // Normal, Selected and Focused all set the same white background, so selecting or
            // focusing a cell never changes its color.
            VisualStateManager.GetVisualStateGroups(cell).Add(
                new VisualStateGroup
                {
                    Name = "CommonStates",
                    States =
                    {
                        new VisualState
                        {
                            Name = "Normal",
                            Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White } }
                        },
                        new VisualState
                        {
                            Name = "Selected",
                            Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White } }
                        },
                        new VisualState
                        {
                            Name = "Focused",
                            Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White } }
                        }
                    }
                }
               );
            var recommendationImage =
                new RecommendationImage
                {
                    Margin = new Thickness(8, 0)
                };
            // Height and width bind to Root's Metrics rather than to the item, so every cell built
            // here gets the same image size.
            recommendationImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("Metrics.ImageHeight", source: Root));
            recommendationImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("Metrics.ImageWidth", source: Root));
            recommendationImage.HorizontalOptions = LayoutOptions.FillAndExpand;
            // The string-path overload has no source and reads Feed.ProductImage from the cell's
            // binding context.
            recommendationImage.SetBinding(RecommendationImage.RecommendationImageSourceProperty, "Feed.ProductImage");
            recommendationImage.AutomationId = "RecommendationImageIdentifer";
            cell.Children.Add(recommendationImage);

            var recommendationTitle = new LabelWithLineSpacing
            {
                Margin = new Thickness(8, 0)
            };
            // The title uses the same Metrics.ImageWidth as the image, so its text wraps within
            // the image's width.
            recommendationTitle.SetBinding(VisualElement.WidthRequestProperty, new Binding("Metrics.ImageWidth", source: Root));
            recommendationTitle.HorizontalOptions = LayoutOptions.FillAndExpand;
            recommendationTitle.SetBinding(Label.TextProperty, "Feed.ProductTitle");
            recommendationTitle.AutomationId = "RecommendationTitle";
            recommendationTitle.Style = FindStyle("PdpIntelRecsCollectionViewCellTitleLabelStyle");
            cell.Children.Add(recommendationTitle);

            var titleAndPriceWrapper = new StackLayout { Margin = new Thickness(8, 0) };
            titleAndPriceWrapper.SetBinding(VisualElement.WidthRequestProperty, new Binding("Metrics.ImageWidth", source: Root));
            // EndAndExpand pushes this group to the bottom of the cell, so prices line up even
            // when titles wrap to different heights.
            titleAndPriceWrapper.VerticalOptions = LayoutOptions.EndAndExpand;
            titleAndPriceWrapper.Orientation = StackOrientation.Vertical;

            var recommendationDescriptionContainer = new Label();
            // Visibility is read from the nearest ancestor binding context of type
            // RecommendationViewModel, not from the item. One flag therefore shows or hides the
            // description in every cell.
            recommendationDescriptionContainer.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding(
                    "ShowItemDescription",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(RecommendationViewModel))));
            recommendationDescriptionContainer.SetBinding(Label.TextProperty, "Feed.Description");
            AutomationProperties.SetIsInAccessibleTree(recommendationDescriptionContainer, true);
            // Screen readers get a translated "Description" name, and the help text repeats the
            // bound description value.
            AutomationProperties.SetName(recommendationDescriptionContainer, Translate("Description"));
            recommendationDescriptionContainer.SetBinding(AutomationProperties.HelpTextProperty, "Feed.Description");
            recommendationDescriptionContainer.Style = FindStyle("PdpIntelRecsCollectionViewCellDescriptionLabelStyle");
            titleAndPriceWrapper.Children.Add(recommendationDescriptionContainer);

            var recommendationPriceContainer = new Label();
            recommendationPriceContainer.SetBinding(Label.TextProperty, "Feed.FormattedPrice");
            AutomationProperties.SetIsInAccessibleTree(recommendationPriceContainer, true);
            // The price follows the same accessibility pattern as the description, with a
            // translated "Price" name and the formatted price as help text.
            AutomationProperties.SetName(recommendationPriceContainer, Translate("Price"));
            recommendationPriceContainer.SetBinding(AutomationProperties.HelpTextProperty, "Feed.FormattedPrice");
            recommendationPriceContainer.Style = FindStyle("PdpIntelRecsCollectionViewCellPriceLabelStyle");
            titleAndPriceWrapper.Children.Add(recommendationPriceContainer);
            cell.Children.Add(titleAndPriceWrapper);
            return cell;
        }

        /// <summary>
        /// Calls the markup extension directly with a null service provider, so a localized string
        /// can be used in code outside XAML.
        /// </summary>
        private static string Translate(string text)
        {
            return ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);
        }

        /// <summary>
        /// Returns the page-level style when the key exists there and otherwise falls back to
        /// Application.Current resources. If neither has the key, it returns null, and assigning
        /// that leaves the label with no explicit style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var localValue))
            {
                // If the key is found here but holds something other than a Style, the result is
                // null and the application resources are not searched.
                return localValue as Style;
            }

            var application = Application.Current;
            if (application?.Resources != null && application.Resources.TryGetValue(key, out var appValue))
            {
                return appValue as Style;
            }

            return null;
        }
    }
}
