using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Next.Droid.WebViewClients
{
	public class CMSWebChromeClient : WebChromeClient
	{
		public override bool OnJsAlert(Android.Webkit.WebView view, string url, string message, JsResult result)
		{
			// The two CMS status alerts are cancelled without showing a dialog, the WebView is
			// resized to full width and content height, and true marks them as handled.
			if (message == "cmsComplete" || message == "cmsError")
			{
				result.Cancel();
				view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
				return true;
			}
			return base.OnJsAlert(view, url, message, result);
		}
	}
}
