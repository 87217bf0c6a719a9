/*
 * Builds a data template that creates a stack layout bound to the view model's margin, padding,
 * spacing, teaser count and items, with each item drawn by a template found first in this view's
 * resources and then in the application's.
 */
using System.Reactive.Linq;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser;
public partial class MultiTeaserView : ContentView
{
    private DataTemplate CreateStackedTeaserTemplate()
    {
        return new DataTemplate(() =>
        {
            var stackLayout = new CmsStackLayout();
            stackLayout.SetBinding(MarginProperty, nameof(MultiTeaserViewModel.Margin));
            stackLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, nameof(MultiTeaserViewModel.Padding));
            stackLayout.SetBinding(CmsStackLayout.HorizontalSpacingProperty, nameof(MultiTeaserViewModel.HorizontalSpacing));
            stackLayout.SetBinding(CmsStackLayout.VerticalSpacingProperty, nameof(MultiTeaserViewModel.VerticalSpacing));
            // The column count follows TeaserCount, so three teasers lay out as three columns.
            stackLayout.SetBinding(CmsStackLayout.ColumnCountProperty, nameof(MultiTeaserViewModel.TeaserCount));
            stackLayout.ItemTemplate = (DataTemplate)FindStaticResource("ImageTextStackedTemplate");
            stackLayout.SetBinding(CmsStackLayout.ItemsSourceProperty, nameof(MultiTeaserViewModel.Items));
            return stackLayout;
        });
    }

    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        // Falls back to application-wide resources; a key missing there too makes the indexer
        // throw instead of returning null.
        return Application.Current.Resources[key];
    }
}
