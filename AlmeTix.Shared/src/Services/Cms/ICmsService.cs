/*
 * Declares fetching CMS HTML as a raw HTTP response; pageId defaults to null.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Cms
{
    public interface ICmsService
    {
        Task<HttpResponseMessage> GetCmsHtmlContentAsync(string pageId = null);
    }
}
