/*
 * Builds in code the data template for a multi-teaser collection: a title label above a
 * multi-column stack of items, all bound to properties of the binding context. Resources are
 * looked up by key, first up this view's parent chain and then in the application's resources.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        private DataTemplate CreateCollectionTemplate()
        {
            // The factory runs each time the template creates content, so resources are resolved
            // at that moment. A missing key makes the `as` casts yield null, which leaves that
            // converter, style or item template unset.
            return new DataTemplate(() =>
            {
                var container = new StackLayout();

                var titleLabel = new Label
                {
                    Margin = new Thickness(16, 5, 0, 10)
                };
                titleLabel.SetBinding(Label.TextProperty, nameof(MultiTeaserViewModel.CollectionTitle));
                // The label's visibility is bound to the same CollectionTitle value, passed
                // through the converter found under that key.
                titleLabel.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding(
                        nameof(MultiTeaserViewModel.CollectionTitle),
                        converter: GetStaticResource("IsStringNotNullOrEmptyConverter") as IValueConverter));
                titleLabel.Style = GetStaticResource("CmsStorefrontTitleStyling") as Style;
                container.Children.Add(titleLabel);

                var itemsLayout = new CmsStackLayout();
                itemsLayout.SetBinding(View.MarginProperty, nameof(MultiTeaserViewModel.Margin));
                itemsLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, nameof(MultiTeaserViewModel.Padding));
                itemsLayout.SetBinding(CmsStackLayout.HorizontalSpacingProperty, nameof(MultiTeaserViewModel.HorizontalSpacing));
                itemsLayout.SetBinding(CmsStackLayout.VerticalSpacingProperty, nameof(MultiTeaserViewModel.VerticalSpacing));
                itemsLayout.SetBinding(CmsStackLayout.ColumnCountProperty, nameof(MultiTeaserViewModel.StackColumns));
                itemsLayout.ItemTemplate = GetStaticResource("ImageWithOverlayDataTemplate") as DataTemplate;
                itemsLayout.SetBinding(CmsStackLayout.ItemsSourceProperty, nameof(MultiTeaserViewModel.Items));
                container.Children.Add(itemsLayout);

                return container;
            });
        }

        private object GetStaticResource(string key)
        {
            // Walks from this view up through Parent, nearest element first, so a nearer
            // dictionary wins over an outer one holding the same key. Elements that are not visual
            // elements are passed over.
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element is VisualElement visual && visual.Resources != null
                    && visual.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
            }

            // Falls back to application-level resources. The result is null when no application
            // exists or neither place holds the key.
            var application = Application.Current;
            if (application != null && application.Resources != null
                && application.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }

            return null;
        }
    }
}
