using System.Net.Http;
using System.Threading.Tasks;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Cms;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// Fetches a CMS page's HTML for the web view: the CMS content address, then the relative
    /// path and the page suffix from the application configuration (the CMSWebView defaults where
    /// it gives none). The content address used is kept on the session as its CmsEndpoint.
    /// </summary>
    public class CmsService : BaseService, ICmsService
    {
        private readonly IClientSession _clientSession;

        public CmsService(IApiRequestHandler apiRequestHandler, IClientSession clientSession) : base(apiRequestHandler)
        {
            _clientSession = clientSession;
            InitializeApiRequestHandler();
        }

        public Task<HttpResponseMessage> GetCmsHtmlContentAsync(string pageId = null)
        {
            var appConfig = _clientSession.AppConfig;
            var baseUrl = _clientSession.CMSWebViewContentURL?.TrimEnd('/');
            _clientSession.CmsEndpoint = baseUrl;

            var relativePath = OrDefault(appConfig?.CmsUrlRelativePath, CMSWebView.CmsUrlRelativePath);
            var suffix = OrDefault(appConfig?.CmsHtmlUrlRelativePathSuffix, CMSWebView.CmsHtmlUrlRelativePathSuffix);
            var page = OrDefault(pageId, OrDefault(appConfig?.CmsPageId, CMSWebView.CmsPageId));

            return apiRequestHandler.SendRequestAsync(HttpMethod.Get, baseUrl + relativePath + string.Format(suffix, page), noCache: true);
        }

        private static string OrDefault(string value, string fallback) => string.IsNullOrEmpty(value) ? fallback : value;
    }
}
