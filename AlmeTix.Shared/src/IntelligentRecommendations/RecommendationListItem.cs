/*
 * Defines the items in a recommendation list, each with a selection command. An item is either a
 * product wrapping a feed entry that is fixed at construction, or a find-similar entry with an
 * item code and image URL.
 */
using System.Windows.Input;
using AlmeTix.Shared.Models.Monetate;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public class RecommendationListItem
    {
        public ICommand ItemSelectedCommand { get; set; }
    }

    public class RecommendationListItemProduct : RecommendationListItem
    {
        public MonetateProductFeed Feed { get; }

        public RecommendationListItemProduct(MonetateProductFeed feed)
        {
            Feed = feed;
        }
    }

    public class RecommendationListItemFindSimilar : RecommendationListItem
    {
        public string ItemCode { get; set; }

        public string ImageUrl { get; set; }
    }
}
