using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One page of a paged search: the API URL it is fetched from, whether it is loading or loaded,
    /// and its products.
    /// </summary>
    public class SearchPaginationModel
    {
        public string apiURL { get; set; }
        public bool loading { get; set; }
        public bool loaded { get; set; }
        public List<SearchItem> items { get; set; } = new List<SearchItem>();
    }
}
