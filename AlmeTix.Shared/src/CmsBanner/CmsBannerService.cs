using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// Loads a CMS page's modules as CMS content embedded in a native screen and has the banner
    /// parser build them.
    /// </summary>
    public class CmsBannerService : ICmsBannerService
    {
        private readonly ICmsContentService _cmsContentService;
        private readonly ICmsBannerParser _bannerParser;

        public CmsBannerService(ICmsContentService cmsContentService, ICmsBannerParser bannerParser)
        {
            _cmsContentService = cmsContentService;
            _bannerParser = bannerParser;
        }

        public async Task<IReadOnlyList<ICmsStorefrontViewModel>> GetBannerAsync(string cmsPageId)
        {
            if (string.IsNullOrEmpty(cmsPageId))
            {
                return Array.Empty<ICmsStorefrontViewModel>();
            }

            var context = _cmsContentService.GetCmsContentContext(cmsPageId, CmsContentRequestSource.Component);
            return _bannerParser.Parse(await context.GetModulesAsync());
        }
    }
}
