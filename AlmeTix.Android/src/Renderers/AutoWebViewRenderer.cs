/*
 * Maps AutoWebView to a renderer that keeps the standard Android web view behaviour and also
 * clears the scroll indicators of the renderer's own view on API 23 and later.
 */
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AlmeTix.Shared.Controls.AutoWebView), typeof(AlmeTix.Android.Renderers.AutoWebViewRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class AutoWebViewRenderer : WebViewRenderer
    {
        public AutoWebViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Has no NewElement check, so the indicators are also cleared when an element is detached.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            // SetScrollIndicators exists only from API 23. Passing 0 turns off every scroll
            // indicator.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                SetScrollIndicators(0);
            }
        }
    }
}
