using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A search reply's paging and sorting: the current, next and filters-cleared pages, the
    /// totals (as the API sends them, text), the sort options and what was searched.
    /// </summary>
    public class SearchSearchConfiguration
    {
        public SearchType SearchType { get; set; }
        public string SearchTerm { get; set; }
        public string FreeTextSearchTerm { get; set; }
        public Department Department { get; set; }
        public Category Category { get; set; }
        public string PageIndex { get; set; }
        public string PageTotal { get; set; }
        public string TotalResults { get; set; }
        public Page CurrentPage { get; set; }
        public Page NextPage { get; set; }
        public Page ClearedFiltersPage { get; set; }
        public List<SearchResultsSortBy> SearchResultsSortBy { get; set; }
        public bool IsBrandedResults { get; set; }
        public string CmsPageId { get; set; }
        public string LastUpdated { get; set; }
        public string Disclaimer { get; set; }
        // The shape of the result images.
        public Orientation Layout { get; set; }
    }

    /// <summary>
    /// A page of search results by its API and web addresses.
    /// </summary>
    public class Page
    {
        public string ApiUrl { get; set; }
        public string Url { get; set; }
    }
}
