/*
 * Connects the shared WebViewWithCallback control to Android's web view, so page script can call
 * invokeWebViewCallback and have its data passed to a bridge object registered as jsBridge.
 * Attaching an element installs the bridge and the web view client, while detaching or disposing
 * runs the control's Cleanup.
 */
using Android.Content;
using Android.Webkit;

using AlmeTix.Android.Renderers;
using AlmeTix.Shared.Controls;

using Java.Lang;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Boolean = System.Boolean;
using EventHandler = System.EventHandler;
using Object = Java.Lang.Object;
using String = System.String;

[assembly: ExportRenderer(typeof(WebViewWithCallback), typeof(WebViewWithCallbackRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class WebViewWithCallbackRenderer : WebViewRenderer
    {
        /// <summary>
        /// Defines the page function whose call reaches the object added under the name jsBridge in
        /// OnElementChanged, so the two names must stay in step.
        /// </summary>
        const string JavascriptFunction = "function invokeWebViewCallback(data){jsBridge.invokeAction(data);}";
        Context _context;

        public WebViewWithCallbackRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // The old bridge is removed before the block below can register a new one under
                // the same name.
                Control.RemoveJavascriptInterface("jsBridge");
                var customWebView = (WebViewWithCallback)e.OldElement;
                customWebView.Cleanup();
            }

            if (e.NewElement != null)
            {
                // The script is handed over with the javascript: scheme prefix.
                Control.SetWebViewClient(new WebViewWithCallbackJSWebViewClient(this, "javascript: " + JavascriptFunction));
                Control.AddJavascriptInterface(new WebViewWithCallbackJSBridge(this), "jsBridge");
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The cast throws if Element is not a WebViewWithCallback.
                var webview = (WebViewWithCallback)Element;
                webview.Cleanup();
            }
            base.Dispose(disposing);
        }
    }
}
