/*
 * A web view client for help centre pages. When built, it resolves its services, lists the link
 * types it hands over to the app, and sets a cookie on the help centre host so the cookie is in
 * place before any page loads. ShouldOverrideUrlLoading checks whether a link is a known app link,
 * passes it to the web action service, and returns true to stop the web view loading it.
 * OnPageFinished hides the view, then either loads a pending TargetUrl or raises PageFinished, and
 * runs a script that hides the site header. JavascriptEvaluationCallback shows the view again once
 * that script reports back.
 */
using System;
using Android.Graphics;
using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Constants;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using static Android.Views.View;

namespace AlmeTix.Android.WebViewClients
{
    public class ZendeskWebViewClient : BaseWebViewClient
    {
        /// <summary>
        /// These are passed to HandleUrl, and the switch below returns true for each of them.
        /// </summary>
        private readonly NavigationUrlType[] _supportedUrlTypes;
        private readonly IWebActionService _webActionService;
        private readonly IZendeskUrlProvider _zendeskUrlProvider;
        private readonly INavigationUrlParserService _navigationUrlParserService;

        /// <summary>
        /// The script hides the first element of class 'topnav' only when the address contains
        /// 'zendesk'. Its own try/catch keeps a missing element from raising a script error.
        /// </summary>
        private const string RemoveZendeskHeaderScript =
            "try { if (window.location.href.indexOf('zendesk') > -1) { document.getElementsByClassName('topnav')[0].style.display = 'none'; } } catch { }";

        /// <summary>
        /// The help centre's links to these pages open the app's own screens; the help centre
        /// is told it shows inside the app before any page loads.
        /// </summary>
        public ZendeskWebViewClient()
        {
            _webActionService = Ioc.Default.GetRequiredService<IWebActionService>();
            _zendeskUrlProvider = Ioc.Default.GetRequiredService<IZendeskUrlProvider>();
            _navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();
            _supportedUrlTypes = new[]
            {
                NavigationUrlType.HomePage, NavigationUrlType.ProductListPageCategory, NavigationUrlType.CMSStorefront,
                NavigationUrlType.ProductListPageKeyword, NavigationUrlType.StoreLocator, NavigationUrlType.ProductDetailsPage,
                NavigationUrlType.ShoppingBag, NavigationUrlType.Faq, NavigationUrlType.Help, NavigationUrlType.MyAccount,
                NavigationUrlType.Telephone, NavigationUrlType.Email
            };
            SetupZendeskCookie();
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // Returning false lets the web view load the address itself.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            NavigationUrlType navigationUrlType = _navigationUrlParserService.GetNavigationUrlType(url, true);

            // A link the parser does not recognise is left to the web view as an ordinary
            // navigation.
            if (navigationUrlType == NavigationUrlType.Unknown)
            {
                return false;
            }

            // The switch uses the type returned here, not the one parsed above.
            NavigationUrlType navType = _webActionService.HandleUrl(url, _supportedUrlTypes);

            switch (navType)
            {
                // These destinations close the help screen through FragmentClosedRequested;
                // returning true stops the web view loading the link.
                case NavigationUrlType.HomePage:
                case NavigationUrlType.ProductListPageCategory:
                case NavigationUrlType.CMSStorefront:
                case NavigationUrlType.ProductListPageKeyword:
                case NavigationUrlType.StoreLocator:
                    // request that the fragment is closed
                    OnFragmentClosedRequested();
                    return true;
                // The web action service handles these destinations and the help screen stays
                // open; true still stops the web view loading the link.
                case NavigationUrlType.ProductDetailsPage:
                case NavigationUrlType.ShoppingBag:
                case NavigationUrlType.Faq:
                case NavigationUrlType.Help:
                case NavigationUrlType.MyAccount:
                case NavigationUrlType.Telephone:
                case NavigationUrlType.Email:
                    return true;
                default:
                    return false;
            }
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // The view stays hidden until the header script's callback makes it visible, so the
            // header is never shown.
            view.Visibility = global::Android.Views.ViewStates.Gone;

            // PageFinished is raised only when no target is pending. For example, if TargetUrl is
            // an article address, the first finished page loads that article and clears TargetUrl,
            // and PageFinished is raised only when the article itself finishes.
            if (string.IsNullOrEmpty(TargetUrl))
            {
                OnPageFinished();
            }

            if (!string.IsNullOrEmpty(TargetUrl))
            {
                view.LoadUrl(TargetUrl);
                // Clearing TargetUrl makes sure the target is loaded only once.
                TargetUrl = null;
            }

            // The script also runs after the page that started the target load, so that page's
            // callback can make the view visible before the target finishes.
            view.EvaluateJavascript(RemoveZendeskHeaderScript, new JavascriptEvaluationCallback(view));
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // PageLoaded is raised as soon as loading starts, before the base handler runs.
            OnPageLoaded();
            base.OnPageStarted(view, url, favicon);
        }

        private void SetupZendeskCookie()
        {
            var zendeskUri = new Uri(_zendeskUrlProvider.GetZendeskUrl());

            // The cookie is keyed to the help centre host and applies to all paths on it.
            CookieManager.Instance.SetCookie(zendeskUri.Host, "UKAppMode=true; path=/");
        }
    }

    /// <summary>
    /// Makes the web view visible when the script evaluation reports back; the returned value is
    /// ignored.
    /// </summary>
    public class JavascriptEvaluationCallback : Java.Lang.Object, IValueCallback
    {
        private readonly WebView webView;

        public JavascriptEvaluationCallback(WebView webView)
        {
            this.webView = webView;
        }

        public void OnReceiveValue(Java.Lang.Object result)
        {
            webView.Visibility = global::Android.Views.ViewStates.Visible;
        }
    }
}
