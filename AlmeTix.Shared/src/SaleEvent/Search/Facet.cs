/*
 * Search facet data: a titled, coded group of facet items with counts and selection state.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public class Facet
    {
        public string? Title { get; set; }
        public string? Code { get; set; }
        public IReadOnlyList<FacetItem> FacetItems { get; set; } = default!;
    }
}
