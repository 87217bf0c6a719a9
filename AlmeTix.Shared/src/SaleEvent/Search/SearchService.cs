using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// Runs sale-event searches against the sale-event search service named in the app config.
    /// </summary>
    public class SearchService : BaseSaleEventService, ISearchService
    {
        public SearchService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
            : base(apiRequestHandler, clientSession)
        {
        }

        protected override string BaseUrl => _clientSession.AppConfig?.SaleEventSearchServiceBaseUrl;

        public Task<SearchResponse> SearchAsync(string apiUrl) => _apiRequestHandler.GetAsync<SearchResponse>(apiUrl, followRedirect: true);
    }
}
