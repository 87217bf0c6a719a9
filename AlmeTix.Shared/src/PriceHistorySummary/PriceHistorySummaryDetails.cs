/*
 * Holds the list of price-history lines that the summary overlay displays.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.PriceHistorySummary
{
    public class PriceHistorySummaryDetails
    {
        public IReadOnlyList<PriceHistorySummaryLineItem> PriceHistoryItems { get; set; }
    }
}
