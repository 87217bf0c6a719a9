/*
 * Creates a new HttpClient wrapper on every call. Each one gets its own Android handler, but all
 * share the global cookie container, so cookies set through one client are sent by the next.
 */
using System.Net;
using Prisatix.Xamarin;
using AlmeTix.Android.Services.Interfaces;
using AlmeTix.Shared.Infrastructure.Network;
using Xamarin.Android.Net;

namespace Next.Droid.Platform.Services
{
    public class HttpClientFactory : IHttpClientFactory
    {
        private readonly IAndroidGlobalCookieService _cookieManagementService;

        public HttpClientFactory(IAndroidGlobalCookieService cookieManagementService)
        {
            _cookieManagementService = cookieManagementService;
        }

        public IHttpClientWrapper CreateHttpClient()
        {
            // The handler unpacks gzip and deflate responses, and it does not follow redirects, so
            // callers receive 3xx responses themselves.
            var handler = new AndroidClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                AllowAutoRedirect = false,
                CookieContainer = _cookieManagementService.GlobalCookies
            };
            // The handler is wrapped by the Prisatix agent so requests through this client are
            // monitored.
            return new HttpClientWrapper(new System.Net.Http.HttpClient(Agent.Instance.GetHttpMessageHandler(handler)));
        }
    }
}
