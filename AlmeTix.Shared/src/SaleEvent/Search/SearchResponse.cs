using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// The sale-event search API's answer: one page of products, the facets to filter them by and
    /// the paging. ISearchMappingService turns it into the shared Models.SearchResponse.
    /// </summary>
    public class SearchResponse
    {
        public string? Title { get; set; }
        public IReadOnlyList<SearchProduct> Products { get; set; } = Array.Empty<SearchProduct>();
        public IReadOnlyList<Facet> Facets { get; set; } = Array.Empty<Facet>();
        public Pagination Pagination { get; set; } = new Pagination();
    }

    /// <summary>
    /// A product of a sale-event search, with its pictures and size options.
    /// </summary>
    public class SearchProduct
    {
        public string? ItemNumber { get; set; }
        public string? Title { get; set; }
        public string? Brand { get; set; }
        public string? Department { get; set; }
        public string? Colour { get; set; }
        public string? Composition { get; set; }
        public Imagery Imagery { get; set; } = new Imagery();
        public IReadOnlyList<Option> Options { get; set; } = Array.Empty<Option>();
    }
}
