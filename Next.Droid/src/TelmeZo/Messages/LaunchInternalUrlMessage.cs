using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Unlike the Braritra message of the same name, this one has no webview flag or title.
    /// </summary>
    public class LaunchInternalUrlMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        public object Sender { get; private set; }

        public string Url { get; private set; }

        public LaunchInternalUrlMessage(object sender, string url)
        {
            Sender = sender;
            Url = url;
        }
    }
}
