using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Order
{
    /// <summary>
    /// The sale-event bag on the sale-event order service named in the app config.
    /// </summary>
    public class SaleEventOrderService : BaseSaleEventService, ISaleEventOrderService
    {
        public SaleEventOrderService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
            : base(apiRequestHandler, clientSession)
        {
        }

        protected override string BaseUrl => _clientSession.AppConfig?.SaleEventOrderServiceBaseUrl;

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
