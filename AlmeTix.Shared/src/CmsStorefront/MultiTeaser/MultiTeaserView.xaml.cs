using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        public MultiTeaserView()
        {
            // The XAML and the template builders look these up by key, so they go into Resources
            // before it loads.
            Resources.Add("PercentageValueConverter", new PercentageListValueConverter());
            var callToActionStyle = new Style(typeof(Label));
            callToActionStyle.Setters.Add(new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline });
            callToActionStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            callToActionStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            Resources.Add("CallToActionStyle", callToActionStyle);
            // One image-and-text item builder serves the text stacked, image with footer and
            // image text stacked layouts; the image with overlay one puts the title over the media.
            var textStackedTemplate = new DataTemplate(CreateItemView);
            Resources.Add("TextStackedTemplate", textStackedTemplate);
            Resources.Add("ImageWithFooterDataTemplate", textStackedTemplate);
            Resources.Add("ImageTextStackedTemplate", textStackedTemplate);
            Resources.Add("ImageWithOverlayDataTemplate", CreateTeaserItemTemplate());
            // Loads the XAML-declared layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
