using AlmeTix.Shared.Models.SocialMedia;

namespace AlmeTix.Shared.Homepage.SocialBar
{
    /// <summary>
    /// One social media button of the home page's social bar (ISocialBarControl.SocialButtons):
    /// the network, the page it opens and its icon.
    /// </summary>
    public class SocialBarButton
    {
        public SocialBarButton(SocialMediaPlatform platform, string url, string imageUrl)
        {
            Platform = platform;
            Url = url;
            ImageUrl = imageUrl;
        }

        public SocialMediaPlatform Platform { get; }
        public string Url { get; }
        public string ImageUrl { get; }
    }
}
