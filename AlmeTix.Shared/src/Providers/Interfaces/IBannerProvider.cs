/*
 * Supplies banner URI strings for the home, product detail, product list and shopping bag pages.
 */
namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IBannerProvider
    {
        string HomePageBannerUri { get; }
        string ProductDetailPageBannerUri { get; }
        string ProductListPageBannerUri { get; }
        string ShoppingBagPageBannerUri { get; }
    }
}
