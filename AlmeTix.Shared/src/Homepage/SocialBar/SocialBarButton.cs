using AlmeTix.Shared.Models.SocialMedia;

namespace AlmeTix.Shared.Homepage.SocialBar
{
    /// <summary>
    /// One social media button of the home page's social bar (ISocialBarControl.SocialButtons):
    /// the network, the page it opens and its icon at the screen's density.
    /// </summary>
    public class SocialBarButton : SocialMediaLink
    {
        public SocialBarButton(SocialMediaPlatform platform, string url, string imageUrl)
            : base(platform, url, imageUrl)
        {
        }
    }
}
