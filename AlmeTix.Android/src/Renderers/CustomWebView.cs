/*
 * Supports a WebViewWithCallback on Android. The bridge object is exposed to page JavaScript and
 * passes invokeAction strings on to the Forms element. The client injects a fixed script after
 * each page load.
 */
using System;
using Android.Webkit;
using Java.Interop;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Renderers
{
    public class WebViewWithCallbackJSBridge : Java.Lang.Object
    {
        /// <summary>
        /// Weak, so the bridge held by the Java side does not keep the renderer alive; once the
        /// renderer is collected, calls are silently dropped.
        /// </summary>
        readonly WeakReference<WebViewWithCallbackRenderer> webViewWithCallbackRenderer;

        public WebViewWithCallbackJSBridge(WebViewWithCallbackRenderer webViewRenderer)
        {
            webViewWithCallbackRenderer = new WeakReference<WebViewWithCallbackRenderer>(webViewRenderer);
        }

        /// <summary>
        /// Both attributes are needed for page script to call this method under the name
        /// invokeAction.
        /// </summary>
        [JavascriptInterface]
        [Export("invokeAction")]
        public void InvokeAction(string data)
        {
            if (webViewWithCallbackRenderer != null &&
                webViewWithCallbackRenderer.TryGetTarget(out WebViewWithCallbackRenderer renderer))
            {
                ((WebViewWithCallback)renderer.Element).InvokeAction(data);
            }
        }
    }
    
    public class WebViewWithCallbackJSWebViewClient : FormsWebViewClient
    {
        string _javascript;

        public WebViewWithCallbackJSWebViewClient(WebViewWithCallbackRenderer renderer, string javascript) : base(
            renderer)
        {
            _javascript = javascript;
        }

        public override void OnPageFinished(global::Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // Runs after each finished load, including reloads and new navigations; the null
            // callback discards the script's result.
            view.EvaluateJavascript(_javascript, null);
        }
    }
}
