/*
 * Declares a resettable sale-event search that takes a full API URL string.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public interface ISearchService
    {
        void ResetService();

        Task<SearchResponse> SearchAsync(string apiUrl);
    }
}
