/*
 * One displayed price-history row, with date and price as text.
 */
namespace AlmeTix.Shared.PriceHistorySummary
{
    public class PriceHistorySummaryLineItem
    {
        public string Date { get; set; }
        public string Price { get; set; }
    }
}
