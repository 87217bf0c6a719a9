/*
 * Declares the remote CMS service. Both content and last-changed-timestamp calls take a request
 * and return the same response type, and a reset call is included.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.CmsContent.Service
{
    public interface ICmsContentService
    {
        Task<CmsContentResponse> GetContentAsync(CmsContentRequest request);
        Task<CmsContentResponse> GetLastChangedTimestampAsync(CmsContentRequest request);
        void ResetService();
    }
}
