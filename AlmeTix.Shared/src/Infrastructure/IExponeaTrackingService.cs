/*
 * Sends analytics and customer events: cart, wishlist, purchase, item view, category view, inbox,
 * in-app and country events each have a typed method, while TrackEvent takes any event name with
 * free-form attributes. IdentifyCustomer and AnonymizeUser deal with who is tracked, and the token
 * and base URL properties sit beside IsValidExponeaConfiguration.
 */
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Models;
using System.Collections.Generic;

namespace AlmeTix.Shared.Infrastructure
{
    public interface IExponeaTrackingService
    {
        void TrackCartUpdateEvent(string action, ExponeaProduct product);
        void TrackPurchaseItemEvent(string transactionID, ExponeaProduct product);
        /// <summary>
        /// Order totals arrive as doubles, quantity included, while each purchased item goes
        /// through TrackPurchaseItemEvent with its transaction id.
        /// </summary>
        void TrackPurchaseEvent(string transaction_id, double value, double shipping, double quantity);
        void TrackAppInboxEvent(ExponeaAppInboxMessage appInboxMessage, string jsonAttributes);
        void TrackViewItemEvent(ExponeaProduct product);
        void TrackWishlistEvent(string action, ExponeaProduct product);
        void TrackViewCategoryEvent(string division, string subdivision);
        void AnonymizeUser();
        void TrackPushNotificationToken(string pushToken);
        void TrackInAppEvent(string action, string link);
        void TrackCountrySelectionEvent(string action);
        void TrackEvent(string eventName, Dictionary<string, object> attributes);
        /// <summary>
        /// additionalParams defaults to null, so identifying a customer needs only the email
        /// address.
        /// </summary>
        void IdentifyCustomer(string emailAddress, Dictionary<string, object> additionalParams = null);
        bool IsValidExponeaConfiguration { get; }
        string ExponeaAccessToken { get; }
        string ExponeaProjectToken { get; }
        string ExponeaBaseUrl { get; }
        void SetDebugId(string debugId);
    }
}
