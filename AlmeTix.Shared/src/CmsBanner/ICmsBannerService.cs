using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.CmsBanner
{
    public interface ICmsBannerService
    {
        /// <summary>
        /// The banner of a CMS page (a list or product page's CmsPageId); empty when the page has
        /// none or could not be loaded.
        /// </summary>
        Task<IReadOnlyList<ICmsStorefrontViewModel>> GetBannerAsync(string cmsPageId);
    }
}
