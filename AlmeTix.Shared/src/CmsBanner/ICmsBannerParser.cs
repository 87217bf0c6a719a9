using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.CmsBanner
{
    public interface ICmsBannerParser
    {
        /// <summary>
        /// The banner's view models, one a module the storefront can show, in page order.
        /// </summary>
        IReadOnlyList<ICmsStorefrontViewModel> Parse(IReadOnlyList<ICmsModule> modules);
    }
}
