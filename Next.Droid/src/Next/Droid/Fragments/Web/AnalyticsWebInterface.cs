using System;
using Android.Content;
using Android.Webkit;
using Java.Interop;

namespace Next.Droid.Fragments.Web
{
    /// <summary>
    /// The bridge web pages reach as window.AnalyticsWebInterface. Each call raises its event on
    /// the JavaScript thread, so handlers post view changes to the main thread.
    /// </summary>
    public class AnalyticsWebInterface : Java.Lang.Object
    {
        readonly Context _context;

        public event EventHandler PasswordFailed;
        public event EventHandler ContentLoaded;
        public event EventHandler ContinueShoppingMessageReceived;

        public AnalyticsWebInterface(Context context)
        {
            _context = context;
        }

        [JavascriptInterface]
        [Export("passwordFailed")]
        public void OnPasswordFailed() => PasswordFailed?.Invoke(this, EventArgs.Empty);

        [JavascriptInterface]
        [Export("updateContentLoaded")]
        public void UpdateContentLoaded() => ContentLoaded?.Invoke(this, EventArgs.Empty);

        [JavascriptInterface]
        [Export("continueShopping")]
        public void OnContinueShopping() => ContinueShoppingMessageReceived?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// A bridge for the account portal pages; when one is registered and is a Java object, the web
    /// fragment adds it to its web view under the configured interface name.
    /// </summary>
    public interface IAccountPortalJavascriptInterface
    {
    }
}
