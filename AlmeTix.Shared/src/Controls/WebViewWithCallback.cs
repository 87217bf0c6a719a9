using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A web view whose pages can call back into the app: the platform renderer hands what page
    /// script passes to invokeWebViewCallback(data) to InvokeAction.
    /// </summary>
    public class WebViewWithCallback : WebView
    {
        private Action<string> _action;

        public void RegisterAction(Action<string> callback)
        {
            _action = callback;
        }

        /// <summary>
        /// Drops the registered callback, so calls from a page still loading after the view is
        /// gone are ignored.
        /// </summary>
        public void Cleanup()
        {
            _action = null;
        }

        public void InvokeAction(string data)
        {
            if (_action == null || data == null)
            {
                return;
            }

            _action.Invoke(data);
        }
    }
}
