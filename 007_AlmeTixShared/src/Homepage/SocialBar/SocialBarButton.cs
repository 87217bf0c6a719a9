namespace AlmeTix.Shared.Homepage.SocialBar
{
    /// <summary>
    /// One social media button of the home page's social bar (ISocialBarControl.SocialButtons).
    /// </summary>
    public class SocialBarButton
    {
    }
}
