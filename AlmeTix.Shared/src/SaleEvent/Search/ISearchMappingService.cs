/*
 * Declares conversion from the sale-event search response to the shared Models search response.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public interface ISearchMappingService
    {
        AlmeTix.Shared.Models.SearchResponse MapSearchResponse(Search.SearchResponse response);
    }
}
