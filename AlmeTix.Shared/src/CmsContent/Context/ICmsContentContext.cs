/*
 * Defines what one CMS content context exposes: whether it is initialised, whether a service
 * request failed, the request source, an async change check, async module retrieval and a
 * synchronous list of MAS ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsContent.Context
{
    public interface ICmsContentContext
    {
        bool Initialised { get; }
        bool ServiceRequestError { get; }
        CmsContentRequestSource RequestSource { get; }

        Task<bool> CheckIfChangedAsync();
        Task<IReadOnlyList<ICmsModule>> GetModulesAsync();
        IReadOnlyList<string> GetMasIds();
    }
}
