using System.Collections.Generic;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// A product list search result from the EPM API.
    /// </summary>
    public class SearchResponse
    {
        public int TotalResults { get; set; }
        public string Title { get; set; }
        public string RedirectUrl { get; set; }
        public List<SearchItem> Items { get; set; } = new List<SearchItem>();
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public Sorting Sorting { get; set; }
    }
}
