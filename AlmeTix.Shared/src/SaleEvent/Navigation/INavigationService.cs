/*
 * Declares async navigation fetching plus a settable flag that records a deferred shop-now deep
 * link.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public interface INavigationService
    {
        Task<NavigationData> GetNavigationAsync();

        bool HasDeferredSaleEventShopNowDeepLink { get; set; }
    }
}
