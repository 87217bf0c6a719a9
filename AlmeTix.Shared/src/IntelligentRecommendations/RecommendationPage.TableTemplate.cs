/*
 * Builds the template that renders recommendations as a padded table layout, with its cell
 * template selector found by a resource lookup that checks this page first and then the
 * application.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations;

public partial class RecommendationPage
{
    private DataTemplate CreateRecommendationTableTemplate()
    {
        return new DataTemplate(() =>
        {
            RecommendationTableLayout recommendationTableLayout = new RecommendationTableLayout();
            recommendationTableLayout.Margin = new Thickness(8.0, 0.0);
            // Binding to this page's view model's Items, not the row's binding context.
            recommendationTableLayout.SetBinding(RecommendationTableLayout.ItemsSourceProperty, new Binding("BindingContext.Items", source: this));
            // The lookup runs each time the template creates a layout, so a missing key throws
            // then rather than when the template is made.
            recommendationTableLayout.ItemTemplateSelector = (DataTemplate)FindStaticResource("StackedCellTemplateSelector");
            return recommendationTableLayout;
        });
    }

    private object FindStaticResource(string key)
    {
        // A key defined on this page takes precedence over the same key in application resources.
        if (Resources != null && Resources.TryGetValue(key, out object value))
        {
            return value;
        }
        if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }
        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
