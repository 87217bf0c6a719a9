using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// Sends the shop's events to the Syte tracking service of the app settings, each as its
    /// name, the Syte account, the sending screen and the products it concerns.
    /// </summary>
    public class SyteEventTracking : ISyteEventTracking
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IAppSettingsProvider _appSettingsProvider;

        public SyteEventTracking(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider)
        {
            _apiRequestHandler = apiRequestHandler;
            _appSettingsProvider = appSettingsProvider;
            _apiRequestHandler.Initialize(appSettingsProvider.SyteTrackingBaseUrl, appSettingsProvider.SyteApiKey, null);
        }

        public Task TrackSyteAddedToCartAsync(string screenName, IReadOnlyList<BagItem> bagItems)
            => SendAsync("products_added_to_cart", screenName, bagItems?.Select(i => new SyteTrackedProduct(i.ItemNumber, i.Quantity, i.Price)));

        public Task TrackSyteCheckoutCompleteAsync(string screenName, IReadOnlyList<MobileShoppingBagItem> bagItems, double totalValue, string transactionId)
            => SendAsync("checkout_complete", screenName, Products(bagItems), value: totalValue, transactionId: transactionId);

        public Task TrackSyteCheckoutStartAsync(string screenName, IReadOnlyList<MobileShoppingBagItem> bagItems)
            => SendAsync("checkout_start", screenName, Products(bagItems));

        public Task TrackSyteOfferClickAsync(string screenName, string tag, string itemCode, int resultsPosition)
            => SendAsync("offer_click", screenName, new[] { new SyteTrackedProduct(itemCode, 1, 0) }, tag: tag, position: resultsPosition);

        public Task TrackSytePageViewAsync(string screenName, string itemCode)
            => SendAsync("page_view", screenName, new[] { new SyteTrackedProduct(itemCode, 1, 0) });

        private static IEnumerable<SyteTrackedProduct> Products(IReadOnlyList<MobileShoppingBagItem> bagItems)
            => bagItems?.Select(i => new SyteTrackedProduct(i.ItemNumber, i.Quantity, double.TryParse(i.Price, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var price) ? price : 0));

        private Task SendAsync(string name, string screenName, IEnumerable<SyteTrackedProduct> products, double? value = null, string transactionId = null, string tag = null, int? position = null)
        {
            var trackingEvent = new SyteTrackingEvent
            {
                Name = name,
                AccountId = _appSettingsProvider.SyteApiAccountId,
                Page = screenName,
                Products = products?.ToList() ?? new List<SyteTrackedProduct>(),
                Value = value,
                TransactionId = transactionId,
                Tag = tag,
                Position = position
            };
            return _apiRequestHandler.PostAsync<object, SyteTrackingEvent>("event", trackingEvent);
        }
    }

    public class SyteTrackingEvent
    {
        public string Name { get; set; }
        public string AccountId { get; set; }
        public string Page { get; set; }
        public List<SyteTrackedProduct> Products { get; set; }
        public double? Value { get; set; }
        public string TransactionId { get; set; }
        public string Tag { get; set; }
        public int? Position { get; set; }
    }

    public class SyteTrackedProduct
    {
        public SyteTrackedProduct(string sku, int quantity, double price)
        {
            Sku = sku;
            Quantity = quantity;
            Price = price;
        }

        public string Sku { get; }
        public int Quantity { get; }
        public double Price { get; }
    }

    public static class SyteServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the Syte services of this library: the event tracking and the PLP results.
        /// </summary>
        public static IServiceCollection AddSyteServices(this IServiceCollection services)
            => services.AddSingleton<ISyteEventTracking, SyteEventTracking>().AddSingleton<ISytePlpService, SytePlpService>();
    }
}
