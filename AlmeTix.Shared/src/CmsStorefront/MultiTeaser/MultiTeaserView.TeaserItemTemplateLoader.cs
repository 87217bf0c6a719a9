/*
 * Builds one teaser item's view tree in code: a StackLayout with the media view, sized by the
 * item's AspectRatio, followed by kicker, title and body text views. Each text view is hidden when
 * its bound string is null or empty. The converter and style come from FindResource, which
 * searches the parentValues elements in order, then the application resources, and throws when
 * neither has the key.
 */
using AlmeTix.Shared.CmsStorefront.Teaser;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        private sealed partial class TeaserItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();
                // Each generated layout gets a fresh name scope, so names registered inside one
                // item stay separate from those of other items.
                NameScope.SetNameScope(layout, new NameScope());

                var mediaView = new TeaserMediaView();
                // The path "." binds the whole item rather than one of its properties.
                mediaView.SetBinding(TeaserMediaView.ModuleItemProperty, ".");

                var aspectRatioView = new AspectRatioContentView
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    Content = mediaView,
                };
                Grid.SetRow(aspectRatioView, 0);
                aspectRatioView.SetBinding(AspectRatioContentView.AspectRatioProperty, "AspectRatio");
                layout.Children.Add(aspectRatioView);

                layout.Children.Add(CreateTeaserText("KickerText"));
                layout.Children.Add(CreateTeaserText("TeaserTitle"));
                layout.Children.Add(CreateTeaserText("Text"));

                return layout;
            }

            /// <summary>
            /// Visibility and title bind to the same path, so an empty TeaserTitle, for example,
            /// both clears that row and hides it.
            /// </summary>
            private TeaserText CreateTeaserText(string path)
            {
                var teaserText = new TeaserText();
                teaserText.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding(path, converter: (IValueConverter)FindResource("IsStringNotNullOrEmptyConverter")));
                teaserText.SetValue(View.MarginProperty, new Thickness(0d, 1d));
                teaserText.SetValue(TeaserText.SpacingProperty, 2d);
                teaserText.SetBinding(TeaserText.TitleProperty, path);
                teaserText.TitleStyle = (Style)FindResource("CmsStorefrontTitleStyling");
                return teaserText;
            }

            private object FindResource(string key)
            {
                // An earlier entry in parentValues that holds the key takes precedence over later
                // entries and over application resources.
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        if (value is VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out var resource))
                        {
                            return resource;
                        }
                    }
                }

                if (Application.Current?.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var applicationResource))
                {
                    return applicationResource;
                }

                // Throwing here stops a missing key from quietly leaving the converter or style
                // unset.
                throw new XamlParseException($"StaticResource not found for key {key}");
            }
        }
    }
}
