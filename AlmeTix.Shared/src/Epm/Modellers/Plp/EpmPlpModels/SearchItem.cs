using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// One product of a product list search result from the EPM API.
    /// </summary>
    public class SearchItem
    {
        public string ItemNumber { get; set; }
        public SearchItemType Type { get; set; }
        public SearchType SearchType { get; set; }
        public string Title { get; set; }
        public List<Colourway> Colourways { get; set; } = new List<Colourway>();
        /// <summary>
        /// Loaded after the search, through IEpmProductSummaryService; null until then.
        /// </summary>
        public ProductSummary ProductSummary { get; set; }
    }
}
