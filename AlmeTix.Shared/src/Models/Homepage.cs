namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A department's landing page as the catalogue service returns it.
    /// </summary>
    public class Homepage
    {
        public HomepageContent Content { get; set; }
    }

    public class HomepageContent
    {
        public HomePageContentStorefront Storefront { get; set; }
    }
}
