namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A premium brand with its own storefront page.
    /// </summary>
    public class PremiumBrand
    {
        public string StorefrontPageId { get; set; }
        public string BrandName { get; set; }
        /// <summary>
        /// The brand's own hosted site, shown for its storefront pages.
        /// </summary>
        public string HostedSiteUrl { get; set; }
    }
}
