/*
 * Hub message carrying a URL for a web view and its title, which defaults to an empty string
 * rather than null.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class LaunchWebViewMessage : ITinyMessage
    {
        public object Sender { get; }
        public string TargetUrl { get; }
        public string TitleText { get; }

        public LaunchWebViewMessage(string targetUrl, string titleText = "")
        {
            TargetUrl = targetUrl;
            TitleText = titleText;
        }
    }
}
