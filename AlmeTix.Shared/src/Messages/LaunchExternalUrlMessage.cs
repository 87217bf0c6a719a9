/*
 * Hub message carrying the URL to launch, the sending object, and an optional prompt title and
 * text that stay null when omitted.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class LaunchExternalUrlMessage : ITinyMessage
    {
        public object Sender { get; }
        public string Url { get; }

        public string PromptTitle { get; }
        public string PromptText { get; }

        public LaunchExternalUrlMessage(object sender, string url, string promptTitle = null, string promptText = null)
        {
            Sender = sender;
            Url = url;
            PromptTitle = promptTitle;
            PromptText = promptText;
        }
    }
}
