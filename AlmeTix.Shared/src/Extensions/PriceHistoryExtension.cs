/*
 * Returns the formatted price of the entry with the earliest DateTime, or null when the history is
 * empty or the currency is null.
 */
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Extensions
{
    public static class PriceHistoryExtension
    {
        public static string GetWasPriceFromPriceHistory(this IEnumerable<PriceHistory> priceHistory, Currency currency)
        {
            var lowPrice = priceHistory.OrderBy(x => x.DateTime).FirstOrDefault();
            return lowPrice is not null ? currency?.FormattedPrice(lowPrice.Price) : null;
        }
    }
}
