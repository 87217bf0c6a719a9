using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A filter group of a search (size, price, brand, "isort"...) with its options, as the search
    /// API sends it. Display is false for a group the current results do not offer.
    /// </summary>
    public class SearchFilter
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string BaseUrl { get; set; }
        public bool Display { get; set; } = true;
        public List<FilterOption> FilterOptions { get; set; } = new List<FilterOption>();
    }
}
