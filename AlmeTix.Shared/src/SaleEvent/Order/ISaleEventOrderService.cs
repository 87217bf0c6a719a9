/*
 * Declares the sale-event bag operations. Adding one item and fetching the bag return a full bag
 * response; updating and counting return only a count response.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.SaleEvent.Order
{
    public interface ISaleEventOrderService
    {
        void ResetService();
        Task<SaleEventBagResponse> AddSingleItemToBagAsync(SaleEventAddItemToBagRequest saleEventAddItemRequest);
        Task<SaleEventBagCountResponse> UpdateBagAsync(SaleEventBagUpdateRequest saleEventBagRequest);
        Task<SaleEventBagCountResponse> GetBagCountAsync();
        Task<SaleEventBagResponse> GetShoppingBagAsync();
    }
}
