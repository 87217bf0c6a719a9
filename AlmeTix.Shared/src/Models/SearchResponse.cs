using System.Collections.Generic;
using AlmeTix.Shared.Models.Monetate;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product search (category or keyword) as the catalogue API returns it.
    /// </summary>
    public class SearchResponse
    {
        public Search Search { get; set; }
        public Currency Currency { get; set; }
        public SEO SEO { get; set; }
        public string FreeTypeSearchStoreFrontUrl { get; set; }
    }

    public class Search
    {
        public SearchResults SearchResults { get; set; }
        public SearchSearchConfiguration SearchConfig { get; set; }
        public List<SearchFilter> SearchFilter { get; set; }
    }

    /// <summary>
    /// The products found, the banner shown over them, and the base URLs their images are read
    /// from.
    /// </summary>
    public class SearchResults
    {
        public List<SearchItem> Items { get; set; } = new List<SearchItem>();
        public MonetateBannerContentData BannerContent { get; set; }
        public string BaseUrl { get; set; }
        public string StudioShotBaseUrl { get; set; }
        public string SearchImageBaseUrl { get; set; }
        public string SearchImageHighResBaseUrl { get; set; }
        public string SearchImageLowResBaseUrl { get; set; }
        public string SwatchImageBaseUrl { get; set; }
        public string SwatchImageHighResBaseUrl { get; set; }
    }
}
