using System.ComponentModel;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Order
{
    /// <summary>
    /// The sale-event bag on the sale-event order service named in the app config.
    /// </summary>
    public class SaleEventOrderService : ISaleEventOrderService
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IClientSession _clientSession;

        public SaleEventOrderService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _clientSession = clientSession;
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
            if (!string.IsNullOrEmpty(_clientSession.AppConfig?.SaleEventOrderServiceBaseUrl))
            {
                _apiRequestHandler.Initialize(_clientSession.AppConfig.SaleEventOrderServiceBaseUrl, null, null);
            }
        }

        public Task<SaleEventBagResponse> AddSingleItemToBagAsync(SaleEventAddItemToBagRequest saleEventAddItemRequest)
            => _apiRequestHandler.PostAsync<SaleEventBagResponse, SaleEventAddItemToBagRequest>("api/Bag/AddItem", saleEventAddItemRequest);

        public Task<SaleEventBagCountResponse> UpdateBagAsync(SaleEventBagUpdateRequest saleEventBagRequest)
            => _apiRequestHandler.PostAsync<SaleEventBagCountResponse, SaleEventBagUpdateRequest>("api/Bag/Update", saleEventBagRequest);

        public Task<SaleEventBagCountResponse> GetBagCountAsync() => _apiRequestHandler.GetAsync<SaleEventBagCountResponse>("api/Bag/Count");

        /// <summary>
        /// Null when the visitor has not signed in to the sale event.
        /// </summary>
        public Task<SaleEventBagResponse> GetShoppingBagAsync() => _apiRequestHandler.GetAsync<SaleEventBagResponse>("api/Bag");
    }
}
