namespace AlmeTix.Shared.Models.International
{
    /// <summary>
    /// A language a country's site is offered in.
    /// </summary>
    public class Language
    {
        public string LanguageCode { get; set; }
        public string ISOLanguageCode { get; set; }
        public string LanguageTitle { get; set; }
        public bool IsDefault { get; set; }
        public bool IsSelected { get; set; }
        public bool IsRightToLeft { get; set; }
        public bool CurrencyAlignRight { get; set; }
        public string SaleOverlayUrl { get; set; }
        public string CookiePolicyImageUrl { get; set; }
        public string CmsBaseUrl { get; set; }
        public Onboarding Onboarding { get; set; }
    }
}
