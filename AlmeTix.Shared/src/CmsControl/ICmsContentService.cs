/*
 * Hands out a content context for a page id and request source. It also stores one cached list of
 * storefront view models with a module id, which is read back as a tuple, and can be reset.
 */
using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.CmsControl
{
    public interface ICmsContentService
    {
        ICmsContentContext GetCmsContentContext(string pageId, CmsContentRequestSource requestSource);

        void CacheCmsContent(
            IReadOnlyList<ICmsStorefrontViewModel> cmsStorefrontViewModel,
            string moduleId);

        (IReadOnlyList<ICmsStorefrontViewModel> viewModels, string moduleId) GetCachedContent();

        void ResetService();
    }
}
