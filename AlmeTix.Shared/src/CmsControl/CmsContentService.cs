using System;
using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Service;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.CmsControl
{
    /// <summary>
    /// Hands out a content context for a CMS page and keeps the last built storefront view models
    /// with the id of their module, until the service is reset.
    /// </summary>
    public class CmsContentService : ICmsContentService
    {
        private readonly ICmsContentContextFactory _contextFactory;
        private (IReadOnlyList<ICmsStorefrontViewModel> viewModels, string moduleId) _cachedContent = (Array.Empty<ICmsStorefrontViewModel>(), null);

        public CmsContentService(ICmsContentContextFactory contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public ICmsContentContext GetCmsContentContext(string pageId, CmsContentRequestSource requestSource)
        {
            return _contextFactory.CreateContext(new CmsContentSource(pageId), requestSource);
        }

        public void CacheCmsContent(IReadOnlyList<ICmsStorefrontViewModel> cmsStorefrontViewModel, string moduleId)
        {
            _cachedContent = (cmsStorefrontViewModel, moduleId);
        }

        public (IReadOnlyList<ICmsStorefrontViewModel> viewModels, string moduleId) GetCachedContent() => _cachedContent;

        public void ResetService()
        {
            _cachedContent = (Array.Empty<ICmsStorefrontViewModel>(), null);
        }
    }
}
