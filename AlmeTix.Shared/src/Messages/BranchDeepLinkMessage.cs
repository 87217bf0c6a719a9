using TinyMessenger;
using AlmeTix.Shared.Services.NavigationUrlParser;

namespace AlmeTix.Shared.Messages
{
    /// <summary>
    /// A Branch link opened the app: the start screen picks up the Branch session it brings.
    /// </summary>
    public class BranchDeepLinkMessage : ITinyMessage
    {
        public BranchDeepLinkMessage(string canonicalUrl, NavigationUrlType urlType)
        {
            CanonicalUrl = canonicalUrl;
            UrlType = urlType;
        }

        public object Sender => null;

        public string CanonicalUrl { get; }

        public NavigationUrlType UrlType { get; }
    }
}
