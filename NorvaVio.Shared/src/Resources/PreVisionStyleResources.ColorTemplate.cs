/*
 * Builds a color popup item template in code. A ColorPopupTemplate binds its image, selection,
 * stock and accessibility properties to the item's ImageUrl, IsSelected, InStock and
 * AccessibilityLabel. Its content is a vertical stack with a color-name label above a stock
 * notice. Colors, fonts and the converter come from FindResource, which checks this dictionary
 * before application resources.
 */
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Resources;

public partial class PreVisionStyleResources : ResourceDictionary
{
    object LoadDataTemplate()
    {
        var template = new ColorPopupTemplate();
        template.SetBinding(ColorPopupTemplate.ImageUrlProperty, "ImageUrl");
        template.SetBinding(ColorPopupTemplate.IsSelectedProperty, "IsSelected");
        template.SetBinding(ColorPopupTemplate.InStockProperty, "InStock");
        template.SetBinding(ColorPopupTemplate.AccessibilityLabelProperty, "AccessibilityLabel");

        var stack = new StackLayout();
        stack.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        stack.SetValue(StackLayout.SpacingProperty, 8.0);

        var colorLabel = new Label();
        colorLabel.SetValue(Element.AutomationIdProperty, "ColorPopupColorLabel");
        var colorFontSize = new DynamicFontSizeExtension { Size = 14.0 };
        // The extension is cast to produce a binding rather than a number, so the 14.0 size goes
        // through a binding applied with SetBinding; ProvideValue gets no service provider.
        colorLabel.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<BindingBase>)colorFontSize).ProvideValue(null));
        colorLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
        colorLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
        colorLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        // OneTime reads Color once when the binding context arrives, so later changes to Color do
        // not update the label.
        colorLabel.SetBinding(Label.TextProperty, "Color", BindingMode.OneTime);
        colorLabel.TextColor = (Color)FindResource("TextPrimaryColor");
        colorLabel.FontFamily = (OnPlatform<string>)FindResource("FontRegular");
        stack.Children.Add(colorLabel);

        var stockLabel = new Label();
        stockLabel.SetValue(Element.AutomationIdProperty, "ColorPopupStockLabel");
        var stockFontSize = new DynamicFontSizeExtension { Size = 12.0 };
        stockLabel.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<BindingBase>)stockFontSize).ProvideValue(null));
        stockLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
        stockLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
        stockLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        // Visibility is InStock passed through the InvertedBoolConverter resource, not InStock
        // itself.
        stockLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("InStock", converter: (IValueConverter)FindResource("InvertedBoolConverter")));
        var unavailableText = new TranslateExtension { Text = "Currently Unavailable" };
        // The translated text is resolved once while the template is built and set as a plain
        // value, not bound.
        stockLabel.SetValue(Label.TextProperty, ((IMarkupExtension<string>)unavailableText).ProvideValue(null));
        stockLabel.TextColor = (Color)FindResource("OutOfStockTextColor");
        stockLabel.FontFamily = (OnPlatform<string>)FindResource("FontRegular");
        stack.Children.Add(stockLabel);

        template.SetValue(ContentView.ContentProperty, stack);
        return template;
    }

    /// <summary>
    /// Keys missing here fall back to the application dictionary, whose indexer throws if the key
    /// is absent there too; callers' casts throw if the resource has another type.
    /// </summary>
    object FindResource(string key) =>
        TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
}
