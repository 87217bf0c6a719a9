/*
 * Picks the outer recommendation layout: a view model whose IsStacked is true gets
 * StackedLayoutTemplate, while other view models and items of any other type get
 * HorizontalLayoutTemplate.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public class RecommendationLayoutTemplateSelector : DataTemplateSelector
    {
        public DataTemplate HorizontalLayoutTemplate { get; set; }

        public DataTemplate StackedLayoutTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is RecommendationViewModel viewModel && viewModel.IsStacked ? StackedLayoutTemplate : HorizontalLayoutTemplate;
        }
    }
}
