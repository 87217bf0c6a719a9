using System.Threading.Tasks;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.CollectInStore
{
    /// <summary>
    /// Asks the shop's collect-in-store enquiry, which IMonetateService sends, for the stock of
    /// one product option in the stores near a postcode.
    /// </summary>
    public class CollectInStoreEnquiryService : ICollectInStoreEnquiryService
    {
        private readonly IMonetateService _monetateService;

        public CollectInStoreEnquiryService(IMonetateService monetateService)
        {
            _monetateService = monetateService;
        }

        public Task<CollectInStoreResponse> GetCollectInStoreResponseAsync(string productOptionCode, string postcode)
        {
            return _monetateService.GetCollectInStoreTodayResponse(productOptionCode, postcode);
        }
    }
}
