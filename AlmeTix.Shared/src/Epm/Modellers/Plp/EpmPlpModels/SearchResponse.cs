using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;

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
        public SearchType SearchType { get; set; }
        /// <summary>
        /// True when the server redirected the search; CriteriaUrl is then the address it ended on.
        /// </summary>
        public bool HasRedirected { get; set; }
        public string CriteriaUrl { get; set; }
        public SearchBanner SearchBanner { get; set; }
        public List<SearchItem> Items { get; set; } = new List<SearchItem>();
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public Sorting Sorting { get; set; }
    }
}
