/*
 * Runs a search by criteria and type, paged from start with an optional page size, fetches an SEO
 * heading for a URL with an optional alternative, and resets.
 */
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.Modellers.Plp;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Epm
{
    public interface IEpmSearchService
    {
        Task<EpmPlpModels.SearchResponse> GetSearchResultsAsync(string criteria, string type, int start = 0, int? pageSize = null, string fields = null, SearchType searchType = SearchType.Undefined);
        Task<string> GetSEOHeadingResponseAsync(string criteriaUrl, string alternativeUrl = null);
        void ResetService();
    }
}
