using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using System;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.NavigationUrlParser;

namespace Next.Droid.Fragments.ProductPage
{
    /// <summary>
    /// Intercepts links tapped inside a product description. PDF links are sent to an embedded
    /// Google viewer, storefront and category links are published as messages, and everything else
    /// loads as usual.
    /// </summary>
    public class ProductDescriptionWebViewClient : WebViewClient
    {
        /// <summary>
        /// The tapped URL is appended raw after "url=", so the viewer receives it exactly as
        /// Uri.ToString() gives it.
        /// </summary>
        private const string googleViewer = @"https://docs.google.com/viewer?embedded=true&url=";
        /// <summary>
        /// Services are resolved from the global container when the client is constructed, so they
        /// must be registered before the first description is shown.
        /// </summary>
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ITinyMessengerHub _messageHubPublisherService = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly INavigationUrlParserService _navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();
        private readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();

        /// <summary>
        /// This ShouldOverrideUrlLoading is overriden in order to launch Google viewer to
        /// properly render PDF documents.
        /// The original implementation will be sufficient for the rest (Description contains
        /// only PDF documents at the time of writing the code).
        /// https://stackoverflow.com/questions/7232149/android-does-not-display-pdf-in-webview?utm_source=pocket_saves
        /// </summary>
        /// <param name="view"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var uri = request.Url;
            if (uri != null)
            {
                // The match is on the path ending in "pdf", with no dot and case-sensitive. A
                // query string does not stop the match, but "PDF" does not match.
                if (uri.Path?.EndsWith("pdf") == true)
                {
                    // LoadUrl starts the viewer load, and returning true keeps the WebView from
                    // also loading the original PDF URL itself.
                    view.LoadUrl(googleViewer + uri);
                    return true;
                }

                // Storefront navigation needs both the parsed URL type and the "CMSStorefronts"
                // session feature. Without the feature, a storefront URL falls through to the
                // category check instead.
                if (_navigationUrlParserService.GetNavigationUrlType(uri.ToString(), false) == NavigationUrlType.CMSStorefront && _clientSession.FeatureIncluded("CMSStorefronts"))
                {
                    NavigateToCMSStorefront(uri.ToString());
                }
                else if (uri.ToString().Contains("search?keyword=*&filters="))
                {
                    //This is case of subcombination page where cache is used to send filters to new screen
                    _messageHubPublisherService.PublishMessage(new CategorySelectedMessage(uri.ToString(), SearchType.Category, false));
                }
                // Any non-null URL returns false, so the WebView loads it even after a message has
                // been published for it.
                return false;
            }
            // Returning true for a request with no URL cancels that load.
            return true;
        }

        /// <summary>
        /// Publishes nothing when the provider yields a null, empty or whitespace page id.
        /// </summary>
        private void NavigateToCMSStorefront(string url)
        {
            var cmsStorefront = _cmsUrlProvider.GetCMSStorefront(url);
            if (!string.IsNullOrWhiteSpace(cmsStorefront))
            {
                var message = new CMSStorefrontSelectedMessage
                { PageId = cmsStorefront };
                _messageHubPublisherService.PublishMessage(message);
            }
        }
    }
}
