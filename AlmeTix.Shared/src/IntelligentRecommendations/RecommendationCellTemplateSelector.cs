/*
 * Picks the cell template for each recommendation list item: find-similar items get
 * FindSimilarTemplate, and every other item, including null, gets ProductCellTemplate.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public class RecommendationCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ProductCellTemplate { get; set; }

        public DataTemplate FindSimilarTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is RecommendationListItemFindSimilar ? FindSimilarTemplate : ProductCellTemplate;
        }
    }
}
