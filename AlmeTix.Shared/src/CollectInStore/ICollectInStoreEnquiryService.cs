/*
 * Asynchronously requests collect-in-store availability for one product option code at one
 * postcode.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Models.CollectInStore;

namespace AlmeTix.Shared.CollectInStore
{
    public interface ICollectInStoreEnquiryService
    {
        Task<CollectInStoreResponse> GetCollectInStoreResponseAsync(string productOptionCode, string postcode);
    }
}
