/*
 * A string shorter than three characters is used as parsed; a longer one is divided by 100 and
 * truncated.
 */
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Extensions
{
    public static class PriceFormatterExtensions
    {
        public static int ParsePriceShedPence(this IPriceFormatter priceFormatter, string price)
            => price.Length < 3
                ? (int)priceFormatter.ParsePrice(price)
                : (int)(priceFormatter.ParsePrice(price) / 100);
    }
}
