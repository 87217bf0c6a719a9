namespace AlmeTix.Shared.CmsContent.Models
{
    /// <summary>
    /// A credit banner's repayment figures calculated for a price.
    /// </summary>
    public class BannerCalculationResponse
    {
        public decimal? Month1 { get; set; }
        public decimal? MonthlyInstalment { get; set; }
        public decimal? Total { get; set; }
        public string TamaraMonthly { get; set; }
    }
}
