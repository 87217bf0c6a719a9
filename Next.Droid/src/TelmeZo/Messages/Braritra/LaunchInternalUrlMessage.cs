using TinyMessenger;

namespace TelmeZo.Messages.Braritra
{
    /// <summary>
    /// Sender and Url are fixed at construction. The webview flag and title can still change.
    /// </summary>
    public class LaunchInternalUrlMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        public object Sender { get; }

        public string Url { get; }

        public bool LaunchInInternalWebView { get; set; }

        public string ExplicitTitle { get; set; }

        /// <summary>
        /// A null title leaves the choice of title to the receiver.
        /// </summary>
        public LaunchInternalUrlMessage(object sender, string url, bool launchInInternalWebView, string explicitTitle = null)
        {
            Sender = sender;
            Url = url;
            LaunchInInternalWebView = launchInInternalWebView;
            ExplicitTitle = explicitTitle;
        }
    }
}
