using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ProductList;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// The product list's price texts as ProductListPriceFormatter writes them: a branded markdown
    /// is what that formatter calls a special event, and today's and the previous price are its
    /// current and original price.
    /// </summary>
    public class PlpPriceFormatter : ProductListPriceFormatter, IPlpPriceFormatter
    {
        public PlpPriceFormatter(IPriceFormatter priceFormatter, IPriceFormatProvider priceFormatProvider, ITranslationProvider translationProvider)
            : base(priceFormatter, priceFormatProvider, translationProvider)
        {
        }

        public string GetSaleWasPrice(IEnumerable<ItemInfoOption> itemOptions, ClearanceItemInfoItemHistory history) => base.GetSaleWasPrice(itemOptions?.ToList(), history);

        public string GetSaleCurrentPrice(IEnumerable<ItemInfoOption> itemOptions) => base.GetSaleCurrentPrice(itemOptions?.ToList());

        public string GetSpecialOfferCurrentPrice(IEnumerable<ItemInfoOption> itemOptions) => base.GetSpecialOfferCurrentPrice(itemOptions?.ToList());

        public string GetBrandedMarkdownCurrentPrice(SearchItem searchItem) => GetSpecialEventCurrentPrice(searchItem);

        (string todaysPrice, string previousPrice) IPlpPriceFormatter.GetHistoricalPrices(SearchItem searchItem) => GetHistoricalPrices(searchItem);
    }
}
