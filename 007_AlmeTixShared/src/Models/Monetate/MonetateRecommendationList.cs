using System.Collections.Generic;

namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A titled list of recommended products, from a Monetate decision or built by the app.
    /// </summary>
    public class MonetateRecommendationList
    {
        public MonetateTitle Title { get; set; }
        public List<MonetateProductFeed> Items { get; set; } = new List<MonetateProductFeed>();
        public string Url { get; set; }
    }

    /// <summary>
    /// A recommendation list's title as Monetate's JSON action carries it.
    /// </summary>
    public class MonetateTitle
    {
        public string text { get; set; }
        public string component { get; set; }
    }
}
