/*
 * Supplies a WebView client for CMS pages that reports events to its owner through optional
 * delegate properties rather than acting on them itself. Each page start sets an app-mode cookie
 * plus default cookies for the URL. Every link navigation is intercepted and handed to
 * CMSLinkSelected. Page completion notifies both the finish delegate and an optional add-to-bag
 * listener, and HTTP 500 responses raise HasErrored.
 */
using Android.Webkit;
using Next.Droid.Fragments.CMSStorefront;
using Next.Droid.Helpers;

namespace Next.Droid.WebViewClients
{
    public class CMSWebViewClient : WebViewClient
    {
        private IAddToBagWebListener _addToBagWebListener = null;

        public delegate void Errored();

        public Errored HasErrored { get; set; }

        public delegate void ItemSelected(string url);

        public ItemSelected CMSLinkSelected { get; set; }

        public delegate void FinishLoadingPage();

        public FinishLoadingPage FinishedLoadingCMS { get; set; }

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);

            CookieManager.Instance.SetCookie(url, "UKAppMode=true");
            CookieManagerExtensions.AddDefaultCookies(CookieManager.Instance, url);
        }

        [System.Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            ShouldOverriderUrl(url);
            // Returning true stops the WebView from loading the link itself, so navigation happens
            // only if the owner acts on CMSLinkSelected.
            return true;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            ShouldOverriderUrl(request.Url.ToString());
            return true;
        }

        private void ShouldOverriderUrl(string url)
        {
            CMSLinkSelected?.Invoke(url);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            FinishedLoadingCMS?.Invoke();
            _addToBagWebListener?.PageFinishedLoading(url);
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request,
            WebResourceResponse errorResponse)
        {
            base.OnReceivedHttpError(view, request, errorResponse);

            // Only status 500 is reported; other HTTP errors go to the base handler alone.
            if (errorResponse.StatusCode == 500)
            {
                HasErrored?.Invoke();
            }
        }

        public void SetAddToBagWebListener(IAddToBagWebListener addToBagWebListener)
        {
            _addToBagWebListener = addToBagWebListener;
        }
    }
}
