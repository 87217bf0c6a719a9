/*
 * Fetches sale event navigation data from the admin service. The API request handler is pointed at
 * the admin base URL from app config when the service is built, and again whenever the session's
 * AppConfig property changes. GetNavigationAsync posts a fixed request and deserializes the JSON
 * string carried inside the response. HasDeferredSaleEventShopNowDeepLink is a plain settable flag
 * held for callers.
 */
using System.ComponentModel;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class NavigationService : INavigationService
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IClientSession _clientSession;

        public NavigationService(
            IApiRequestHandler apiRequestHandler,
            IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;

            _clientSession = clientSession;
            _clientSession.PropertyChanged += ClientSessionPropertyChanged;

            ResetService();
        }

        public bool HasDeferredSaleEventShopNowDeepLink { get; set; }

        private void ClientSessionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other session property changes are ignored.
            if (e.PropertyName == nameof(_clientSession.AppConfig))
            {
                ResetService();
            }
        }

        public async Task<NavigationData> GetNavigationAsync()
        {
            var navigationData = new NavigationData();
            var request = new NavigationRequest("LIVE", "NEXT", "NEXT_UK");
            var response = await _apiRequestHandler.PostAsync<NavigationResponse, NavigationRequest>("Navigation/Fetch", request, null, null, null, false);

            // A null response, a missing Navigation or an empty string all yield an empty
            // NavigationData.
            if (!string.IsNullOrEmpty(response?.Navigation?.NavigationData))
            {
                navigationData = JsonConvert.DeserializeObject<NavigationData>(response.Navigation.NavigationData);
            }

            // DeserializeObject returns null for a JSON null literal, which this fallback covers.
            return navigationData ?? new NavigationData();
        }

        public void ResetService()
        {
            // With no admin URL configured, the handler is left as it was.
            if (!string.IsNullOrEmpty(_clientSession.AppConfig?.SaleEventAdminServiceBaseUrl))
            {
                _apiRequestHandler.Initialize(_clientSession.AppConfig.SaleEventAdminServiceBaseUrl, null, null);
            }
        }
    }
}
