using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.UspBanner
{
    /// <summary>
    /// Service used to provide business logic behind displaying <see cref="UspBannerView"/>.
    /// </summary>
    public interface IUspBannerService
    {
        /// <summary>
        /// Get CmsContentContext which contains UspSection or ExpressPromiseSection or Both by combining
        /// all ICmsStorefrontComponentViewModel into one.
        /// </summary>
        /// <returns>A <see cref="ICmsContentContext"/>.</returns>
        ICmsContentContext GetCmsContentContext();

        /// <summary>
        /// Resets any locally cached data in the service.
        /// </summary>
        void ResetService();

        /// <summary>
        /// Cache the content we need to display in <see cref="UspBannerView"/>.
        /// </summary>
        /// <param name="cmsStorefrontViewModel">Content with UspSection or/and ExpressPromiseSection.</param>
        /// <param name="backgroundColor">Background color for the <see cref="UspBannerView"/> (Brand-level dependency)</param>
        void CacheBannerContent(ICmsStorefrontViewModel cmsStorefrontViewModel, string backgroundColor);

        /// <summary>
        /// Get cached content for <see cref="UspBannerView"/>.
        /// </summary>
        /// <returns>Tuple representing <see cref="ICmsStorefrontViewModel"/> and background color.</returns>
        (ICmsStorefrontViewModel model, string backgroundColor) GetCachedContent();
    }
}
