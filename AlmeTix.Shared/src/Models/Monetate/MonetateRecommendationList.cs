using System.Collections.Generic;

namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A titled list of recommended products, from a Monetate decision or built by the app.
    /// </summary>
    public class MonetateRecommendationList
    {
        /// <summary>
        /// Two lists are the same when they have the same title and the same items, by item number,
        /// in the same order.
        /// </summary>
        public static IEqualityComparer<MonetateRecommendationList> EqualityComparer { get; } = new ContentComparer();

        private class ContentComparer : IEqualityComparer<MonetateRecommendationList>
        {
            public bool Equals(MonetateRecommendationList x, MonetateRecommendationList y) =>
                ReferenceEquals(x, y) || (x != null && y != null
                    && x.Title?.text == y.Title?.text && x.Title?.component == y.Title?.component
                    && System.Linq.Enumerable.SequenceEqual(
                        System.Linq.Enumerable.Select(x.Items ?? new List<MonetateProductFeed>(), i => i?.ItemNumber),
                        System.Linq.Enumerable.Select(y.Items ?? new List<MonetateProductFeed>(), i => i?.ItemNumber)));

            public int GetHashCode(MonetateRecommendationList obj) => (obj?.Title?.text ?? string.Empty).GetHashCode();
        }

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
