using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.UspBanner
{
    /// <summary>
    /// The USP banner's content comes from the CMS page the brand names (UspBannerPageId); the
    /// built banner and its background colour are held until ResetService.
    /// </summary>
    public class UspBannerService : IUspBannerService
    {
        private readonly ICmsContentService _cmsContentService;
        private readonly IAppValueProvider _valueProvider;
        private (ICmsStorefrontViewModel model, string backgroundColor) _cachedContent;

        public UspBannerService(ICmsContentService cmsContentService, IAppValueProvider valueProvider)
        {
            _cmsContentService = cmsContentService;
            _valueProvider = valueProvider;
        }

        public ICmsContentContext GetCmsContentContext()
            => _cmsContentService.GetCmsContentContext(_valueProvider.UspBannerPageId, CmsContentRequestSource.Component);

        public void ResetService() => _cachedContent = (null, null);

        public void CacheBannerContent(ICmsStorefrontViewModel cmsStorefrontViewModel, string backgroundColor)
            => _cachedContent = (cmsStorefrontViewModel, backgroundColor);

        public (ICmsStorefrontViewModel model, string backgroundColor) GetCachedContent() => _cachedContent;
    }
}
