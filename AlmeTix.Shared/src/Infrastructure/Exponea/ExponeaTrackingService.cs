using System.Collections.Generic;
using Exponea;
using Newtonsoft.Json;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Infrastructure.Exponea
{
    /// <summary>
    /// Sends the app's shopping, inbox and consent events to the Exponea SDK, with the tokens and
    /// base URL of the configuration provider.
    /// </summary>
    public class ExponeaTrackingService : IExponeaTrackingService
    {
        private readonly IExponeaSdk _exponea;
        private readonly IConfigurationProvider _configurationProvider;

        public ExponeaTrackingService(IExponeaSdk exponea, IConfigurationProvider configurationProvider)
        {
            _exponea = exponea;
            _configurationProvider = configurationProvider;
        }

        /// <summary>
        /// Both tokens set and the base URL an absolute URL (a build without its keys has none).
        /// </summary>
        public bool IsValidExponeaConfiguration =>
            !string.IsNullOrEmpty(ExponeaProjectToken) && !string.IsNullOrEmpty(ExponeaAccessToken)
            && System.Uri.IsWellFormedUriString(ExponeaBaseUrl, System.UriKind.Absolute);

        public string ExponeaAccessToken => _configurationProvider.ExponeaAccessToken;
        public string ExponeaProjectToken => _configurationProvider.ExponeaProjectToken;
        public string ExponeaBaseUrl => _configurationProvider.ExponeaBaseUrl;

        public void TrackCartUpdateEvent(string action, ExponeaProduct product) =>
            TrackEvent("cart_update", ProductAttributes(product, "action", action));

        public void TrackPurchaseItemEvent(string transactionID, ExponeaProduct product) =>
            TrackEvent("purchase_item", ProductAttributes(product, "purchase_id", transactionID));

        public void TrackPurchaseEvent(string transaction_id, double value, double shipping, double quantity) =>
            TrackEvent("purchase", new Dictionary<string, object>
            {
                { "purchase_id", transaction_id },
                { "total_price", value },
                { "shipping", shipping },
                { "total_quantity", quantity }
            });

        public void TrackAppInboxEvent(ExponeaAppInboxMessage appInboxMessage, string jsonAttributes)
        {
            var attributes = string.IsNullOrEmpty(jsonAttributes)
                ? new Dictionary<string, object>()
                : JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonAttributes);
            attributes["status"] = "clicked";
            attributes["url"] = appInboxMessage.DeepLink;
            TrackEvent("campaign", attributes);
        }

        public void TrackViewItemEvent(ExponeaProduct product) => TrackEvent("view_item", ProductAttributes(product));

        public void TrackWishlistEvent(string action, ExponeaProduct product) =>
            TrackEvent("wishlist", ProductAttributes(product, "action", action));

        public void TrackViewCategoryEvent(string division, string subdivision) =>
            TrackEvent("view_category", new Dictionary<string, object>
            {
                { "category_1", division },
                { "category_2", subdivision }
            });

        public void AnonymizeUser() => _exponea.Anonymize();

        public void TrackPushNotificationToken(string pushToken) => _exponea.TrackPushToken(pushToken);

        public void TrackInAppEvent(string action, string link) =>
            TrackEvent("banner", new Dictionary<string, object> { { "action", action }, { "link", link } });

        public void TrackCountrySelectionEvent(string action) =>
            TrackEvent("country_selection", new Dictionary<string, object> { { "action", action } });

        public void TrackEvent(string eventName, Dictionary<string, object> attributes) =>
            _exponea.TrackEvent(new Event(eventName, attributes ?? new Dictionary<string, object>()));

        public void IdentifyCustomer(string emailAddress, Dictionary<string, object> additionalParams = null)
        {
            var properties = new Dictionary<string, object>(additionalParams ?? new Dictionary<string, object>())
            {
                ["email"] = emailAddress
            };
            _exponea.IdentifyCustomer(new CustomerIds(emailAddress), properties);
        }

        public void SetDebugId(string debugId) =>
            _exponea.IdentifyCustomer(new CustomerIds(null), new Dictionary<string, object> { { "debug_id", debugId } });

        private static Dictionary<string, object> ProductAttributes(ExponeaProduct product, string key = null, object value = null)
        {
            var attributes = new Dictionary<string, object>
            {
                { "title", product?.ProductDescription },
                { "category_1", product?.ProductDepartment },
                { "total_quantity", product?.ProductQuantity ?? 0 }
            };
            if (key != null)
            {
                attributes[key] = value;
            }

            return attributes;
        }
    }
}
