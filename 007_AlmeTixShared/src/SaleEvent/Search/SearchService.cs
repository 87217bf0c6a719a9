using System.ComponentModel;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// Runs sale-event searches against the sale-event search service named in the app config.
    /// </summary>
    public class SearchService : ISearchService
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IClientSession _clientSession;

        public SearchService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _clientSession = clientSession;
            // A new app config can carry another search base URL, so the handler is re-pointed.
            _clientSession.PropertyChanged += ClientSessionPropertyChanged;
            ResetService();
        }

        private void ClientSessionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_clientSession.AppConfig))
            {
                ResetService();
            }
        }

        public void ResetService()
        {
            // An empty or missing URL keeps the handler's previous base address.
            if (!string.IsNullOrEmpty(_clientSession.AppConfig?.SaleEventSearchServiceBaseUrl))
            {
                _apiRequestHandler.Initialize(_clientSession.AppConfig.SaleEventSearchServiceBaseUrl, null, null);
            }
        }

        public Task<SearchResponse> SearchAsync(string apiUrl) => _apiRequestHandler.GetAsync<SearchResponse>(apiUrl, followRedirect: true);
    }
}
