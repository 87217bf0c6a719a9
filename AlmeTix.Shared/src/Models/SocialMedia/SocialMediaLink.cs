namespace AlmeTix.Shared.Models.SocialMedia
{
    /// <summary>
    /// A link to the shop's page on a social network, with its icon at each screen density.
    /// </summary>
    public class SocialMediaLink
    {
        public SocialMediaLink(SocialMediaPlatform platform, string url, string imageUrl)
        {
            Platform = platform;
            Url = url;
            ImageUrl = imageUrl;
        }

        public SocialMediaPlatform Platform { get; }
        public string Url { get; }
        public string ImageUrl { get; }
        public string ImageUrlDoubleDensity { get; set; }
        public string ImageUrlTripleDensity { get; set; }
    }
}
