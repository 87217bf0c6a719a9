/*
 * Handles a URL, with the CMS request source passed alongside it.
 */
using AlmeTix.Shared.CmsContent.Context;

namespace AlmeTix.Shared.CmsStorefront
{
    public interface ICmsWebActionService
    {
        void HandleUrl(string url, CmsContentRequestSource requestSource);
    }
}
