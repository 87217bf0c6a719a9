namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A premium brand with its own storefront page.
    /// </summary>
    public class PremiumBrand
    {
        public string StorefrontPageId { get; set; }
    }
}
