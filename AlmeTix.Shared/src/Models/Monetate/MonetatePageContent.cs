using System.Collections.Generic;

namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// What a Monetate decision put on a page: recommendation lists, a banner and a countdown end
    /// time.
    /// </summary>
    public class MonetatePageContent
    {
        public List<MonetateRecommendationList> RecommendationLists { get; set; } = new List<MonetateRecommendationList>();
        public MonetateBannerContentData BannerContent { get; set; }
        public string CountdownEndTime { get; set; }
    }
}
