using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services.Order;
using Newtonsoft.Json.Linq;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Turns the "products" array of a web checkout's analytics data layer (id, name, price,
    /// quantity, category per product) into the app's own bag and Exponea models.
    /// </summary>
    public class WebBridgeHelper
    {
        /// <summary>
        /// A bag holding the products bought on the web checkout: one line per product, the order
        /// total and the shipping paid.
        /// </summary>
        public SessionBag CreateSessionBag(JToken products, double totalPrice, double shippingPaid)
        {
            var items = Products(products).Select(p => new MobileShoppingBagItem
            {
                ItemNumber = p.SelectToken("id")?.ToString(),
                Description = p.SelectToken("name")?.ToString(),
                Price = p.SelectToken("price")?.ToString(),
                Quantity = Quantity(p),
                Department = p.SelectToken("category")?.ToString(),
            }).ToList();

            return new SessionBag
            {
                Items = items,
                ItemCount = items.Sum(i => i.Quantity),
                FinalOrderValue = totalPrice,
                DeliveryCharge = shippingPaid,
                OrderGoodsValue = totalPrice - shippingPaid,
            };
        }

        /// <summary>
        /// One Exponea product per product of the data layer, with its own quantity.
        /// </summary>
        public List<ExponeaProduct> ConvertJTokenToExponeaProducts(JToken products) =>
            Products(products).Select(p => new ExponeaProduct
            {
                ProductDescription = p.SelectToken("name")?.ToString(),
                ProductDepartment = p.SelectToken("category")?.ToString(),
                ProductQuantity = Quantity(p),
            }).ToList();

        private static IEnumerable<JToken> Products(JToken products) =>
            products is JArray array ? array : Enumerable.Empty<JToken>();

        private static int Quantity(JToken product) =>
            int.TryParse(product.SelectToken("quantity")?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var quantity) ? quantity : 1;
    }
}
