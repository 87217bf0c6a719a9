/*
 * Lists social platforms, with Undefined first so it is the default zero value.
 */
namespace AlmeTix.Shared.Models.SocialMedia
{
    public enum SocialMediaPlatform
    {
        Undefined,
        Facebook,
        Twitter,
        Youtube, 
        Pinterest,
        Instagram,
        VKSocial,
        TikTok,
    }
}
