/*
 * Builds, in code, the visual template for one color choice in a color popup. The template's
 * ImageUrl, IsSelected, InStock and AccessibilityLabel are bound to the same-named properties of
 * the item it is shown for. Its content is a vertical stack holding an offer badge, the color name
 * and a row with the struck-through old price beside the current price. Colors and fonts are
 * looked up by key, first in the parentValues dictionaries and then in the application's
 * resources. Font sizes and the fixed words come from the DynamicFontSize and Translate markup
 * extensions, called directly rather than from XAML.
 */
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Resources
{
public partial class PreVisionStyleResources : ResourceDictionary
{
    private sealed partial class ColorPopupTemplateLoader
    {
        // The dictionaries the template's resources are looked up in, nearest first.
        internal object[] parentValues;

        /// <summary>
        /// Each call returns a new template instance with no shared state except parentValues. That
        /// field must be set before this runs, because every resource lookup below iterates it.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var template = new ColorPopupTemplate();
            // These string paths resolve against the item set as the template's BindingContext, so
            // that item needs properties with exactly these names.
            template.SetBinding(ColorPopupTemplate.ImageUrlProperty, "ImageUrl");
            template.SetBinding(ColorPopupTemplate.IsSelectedProperty, "IsSelected");
            template.SetBinding(ColorPopupTemplate.InStockProperty, "InStock");
            template.SetBinding(ColorPopupTemplate.AccessibilityLabelProperty, "AccessibilityLabel");

            var content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center
            };

            // The trigger fires when the item's InStock value matches "False". It then dims the
            // whole stack, including the badge, name and prices.
            var outOfStockTrigger = new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("InStock"),
                Value = "False"
            };
            outOfStockTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.5 });
            content.Triggers.Add(outOfStockTrigger);

            // The badge has no visibility binding, so it appears in every item's template.
            var offerBadge = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = Translate("OFFER"),
                TextColor = Color.White,
                FontFamily = (OnPlatform<string>)this.FindResource("FontMedium")
            };
            offerBadge.SetBinding(Label.FontSizeProperty, DynamicFontSize(14d));
            // This label and the other labels below are removed from the accessibility tree, so
            // screen readers see the item only through the template's bound AccessibilityLabel.
            AutomationProperties.SetIsInAccessibleTree(offerBadge, false);

            var offerFrame = new Frame
            {
                Margin = new Thickness(0d, 0d, 0d, 5d),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(5d),
                BackgroundColor = (Color)this.FindResource("OtherMarkdownColor"),
                CornerRadius = 0f,
                HasShadow = false,
                Content = offerBadge
            };
            content.Children.Add(offerFrame);

            var colorLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = (Color)this.FindResource("TextPrimaryColor"),
                FontFamily = (OnPlatform<string>)this.FindResource("FontRegular")
            };
            colorLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(14d));
            // A OneTime binding reads Color once, when the binding context is applied. Later
            // changes to Color do not update the label.
            colorLabel.SetBinding(Label.TextProperty, new Binding("Color", BindingMode.OneTime));
            AutomationProperties.SetIsInAccessibleTree(colorLabel, false);
            content.Children.Add(colorLabel);

            var priceRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End
            };

            var wasPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)this.FindResource("TextPrimaryColor"),
                FontFamily = (OnPlatform<string>)this.FindResource("FontMedium"),
                TextDecorations = TextDecorations.Strikethrough
            };
            wasPriceLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(14d));
            AutomationProperties.SetIsInAccessibleTree(wasPriceLabel, false);
            // The first part binds to the translated word itself, because "." refers to the source
            // string. The second part is the item's value, so a WasPrice of 20.00 gives "Was
            // 20.00" in the current language.
            var wasPriceText = new MultiBinding { StringFormat = "{0} {1}" };
            wasPriceText.Bindings.Add(new Binding(".", source: Translate("Was")));
            wasPriceText.Bindings.Add(new Binding("WasPrice"));
            wasPriceLabel.SetBinding(Label.TextProperty, wasPriceText);
            priceRow.Children.Add(wasPriceLabel);

            var currentPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)this.FindResource("OtherMarkdownColor"),
                FontFamily = (OnPlatform<string>)this.FindResource("FontMedium")
            };
            currentPriceLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(14d));
            AutomationProperties.SetIsInAccessibleTree(currentPriceLabel, false);
            var currentPriceText = new MultiBinding { StringFormat = "{0} {1}" };
            currentPriceText.Bindings.Add(new Binding(".", source: Translate("Offer")));
            currentPriceText.Bindings.Add(new Binding("CurrentPrice"));
            currentPriceLabel.SetBinding(Label.TextProperty, currentPriceText);
            priceRow.Children.Add(currentPriceLabel);

            content.Children.Add(priceRow);

            template.Content = content;

            return template;
        }

        /// <summary>
        /// Dictionaries are searched in array order, and the first one holding the key wins.
        /// Entries that are not ResourceDictionary are skipped.
        /// </summary>
        private object FindResource(string key)
        {
            foreach (var parent in this.parentValues)
            {
                if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var value))
                {
                    return value;
                }
            }

            // This runs only when no parent dictionary has the key. The callers' casts throw if
            // the value found is not a Color or OnPlatform<string>.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// ProvideValue is called with a null service provider, outside XAML, so these extensions
        /// are used only through this call.
        /// </summary>
        private static BindingBase DynamicFontSize(double size) =>
            ((IMarkupExtension<BindingBase>)new DynamicFontSizeExtension { Size = size }).ProvideValue(null);

        private static string Translate(string text) =>
            ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);
    }
}
}
