/*
 * Recommended product as read from search suggestion JSON, where the attributes map snake_case
 * fields onto the properties. Each instance resolves the client session from the container when it
 * is created, so that container must be set up before any Product is deserialized.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo
{
    public class Product : IRecommendedItem
    {
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        [JsonProperty("sale_price")]
        public double? SalePrice { get; set; }
        public string Url { get; set; }

        [JsonProperty("pid")]
        public string ItemNumber { get; set; }

        [JsonProperty("thumb_image")]
        public string ProductImage { get; set; }

        [JsonProperty("title")]
        public string ProductTitle { get; set; }
        public string Description { get; set; }

        [JsonProperty("price")]
        public double? Price { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("productType")]
        public string ProductType { get; set; }

        /// <summary>
        /// The sale price wins only when it is above zero. For example, SalePrice 0 and Price 25
        /// pass "25", while SalePrice 19.5 passes "19.5". A null Price gives an empty string.
        /// </summary>
        public string FormattedPrice => _clientSession.ContentConfig.Currency.FormattedPrice((SalePrice.GetValueOrDefault() > 0 ? SalePrice.ToString() : Price.ToString()), false);
        public string Accessibilitylabel => string.Empty;
    }
}
