/*
 * Declares read-only banner URI strings for the home, product detail, product list and bag pages.
 */
namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IBannerService
    {
        string HomePageBannerUri { get; }

        string ProductDetailPageBannerUri { get; }

        string ProductListPageBannerUri { get; }

        string ShoppingBagPageBannerUri { get; }
    }
}
