namespace AlmeTix.Shared.CmsContent.Models
{
    /// <summary>
    /// Asks for a credit banner's figures for a price.
    /// </summary>
    public class CreditBannerCalculatorDataModel
    {
        public string BannerId { get; set; }
        public string BannerType { get; set; }
        public string Price { get; set; }
    }
}
