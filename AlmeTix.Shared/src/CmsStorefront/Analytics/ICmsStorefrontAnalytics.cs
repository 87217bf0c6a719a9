/*
 * Declares storefront analytics with two events: one when a page's modules load, one when an item
 * in a module is clicked.
 */
using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsStorefront.Analytics
{
    public interface ICmsStorefrontAnalytics
    {
        void SendPageLoadedEvent(IReadOnlyList<ICmsModule> modules);
        void SendItemClickEvent(ICmsModule module, CmsModuleItem item);
    }
}
