using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Providers;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A recommended product in a Monetate recommendation list.
    /// </summary>
    public class MonetateProductFeed : IRecommendedItem
    {
        public string Id { get; set; }
        public string ItemNumber { get; set; }
        public string ProductTitle { get; set; }
        public string Description { get; set; }
        public string ProductImage { get; set; }
        public string ProductType { get; set; }
        public string Link { get; set; }
        public string Url { get; set; }
        public string Colour { get; set; }
        public string Brand { get; set; }
        public string Category { get; set; }
        public double? Price { get; set; }
        public double? SalePrice { get; set; }

        /// <summary>
        /// The sale price when there is one, otherwise the price, in the session's currency.
        /// </summary>
        public string FormattedPrice
        {
            get
            {
                var amount = SalePrice ?? Price;
                var currency = Ioc.Default.GetService<IClientSession>()?.ContentConfig?.Currency;
                return amount.HasValue && currency != null ? currency.FormattedPrice(amount.Value) : string.Empty;
            }
        }
    }
}
