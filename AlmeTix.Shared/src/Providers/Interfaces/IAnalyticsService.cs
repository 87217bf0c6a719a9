/*
 * Provides a single entry point for tracking: Branch events, Firebase events and user properties,
 * screen names, web bridge events, Bloomreach pixel searches, auto-login status and device
 * orientation. Most of the surface is SendEventToFirebase, overloaded by the item type being
 * reported: bag items, view models, search items, recommendations, shopping list items and PLP
 * items. Overload resolution therefore picks the method from the static type of the items
 * argument. Most overloads take optional additionalAttributes defaulting to null.
 */
using BranchXamarinSDK;
using System.Collections.Generic;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IAnalyticsService
    {
        void TagEvent(string name);
        void TagEvent(BranchEventType branchEventType);
        void TagCustomerRegistrationStartedBranchEvent();
        /// <summary>
        /// newCustomer is nullable, so callers can report that they do not know whether the
        /// customer is new.
        /// </summary>
        void TagOrderCompleteBranchEvents(SessionBag sessionBag, string transactionID, bool? newCustomer);
        
        void SendEventToFirebase(string eventCategory, string eventParameter, string eventValue);
        void SendWebEventToFirebase(string eventCategory, IDictionary<object, object> attributes);
        void SendEventToFirebase(string eventCategory, IDictionary<object, object> attributes);
        void SendEventToFirebase(string eventCategory, string itemListName, IShoppingBagItemViewModel item, IDictionary<object, object> additionalAttributes = null);
        void SendEventToFirebase(string eventCategory, string itemListName, IReadOnlyList<IShoppingBagItemViewModel> items, IDictionary<object, object> additionalAttributes = null);
        /// <summary>
        /// Only the BagItem overload takes an itemListId, which defaults to an empty string.
        /// </summary>
        void SendEventToFirebase(string eventCategory, string itemListName, IList<BagItem> items, IDictionary<object, object> additionalAttributes = null, string itemListId = "");
        void SendEventToFirebase(string eventCategory, string itemListName, CustomItemModel item, IDictionary<object, object> additionalAttributes = null);
        /// <summary>
        /// Both AlmeTix.Shared.Models and the EpmPlpModels namespace are imported, and each holds a
        /// SearchItem. The two overloads therefore qualify the type to stay unambiguous.
        /// </summary>
        void SendEventToFirebase(string eventCategory, string itemListName, IList<Models.SearchItem> items, IDictionary<object, object> additionalAttributes = null);
        void SendEventToFirebase(string eventCategory, string itemListName, IList<Epm.Modellers.Plp.EpmPlpModels.SearchItem> items, IDictionary<object, object> additionalAttributes = null);
        void SendEventToFirebase(string eventCategory, string itemListName, Epm.Modellers.Plp.EpmPlpModels.SearchItem searchItem, Colourway colourway, IDictionary<object, object> additionalAttributes = null);
        /// <summary>
        /// Unlike most overloads, the two recommendation overloads take no itemListName, and
        /// additionalAttributes must be passed, even if as null.
        /// </summary>
        void SendEventToFirebase(string eventCategory, IList<RecommendedItem> items, IDictionary<object, object> additionalAttributes);
        void SendEventToFirebase(string eventCategory, IList<IRecommendedItem> items, IDictionary<object, object> additionalAttributes);
        void SendEventToFirebase(string eventCategory, string itemListName, IList<ShoppingListItem> items, IDictionary<object, object> additionalAttributes = null);
        void SendEventToFirebase(string eventCategory, string itemListName, IReadOnlyList<BasePlpItem> items, IDictionary<object, object> additionalAttributes = null);
        
        void SetFirebaseUserProperty(string propertyName, string propertyValue);
        
        bool ProcessJsonWebResponse(string json);
        void TrackBridgeEvent(string name, string json);
        /// <summary>
        /// additionalParams is a concrete Dictionary rather than IDictionary, so a caller holding
        /// only an IDictionary cannot pass it without conversion.
        /// </summary>
        void TrackBridgeEvent(string name, string json, Dictionary<object, object> additionalParams);
        /// <summary>
        /// Returns the event attributes as a dictionary keyed by object, built from an event name
        /// and its JSON.
        /// </summary>
        Dictionary<object, object> ValidateAnalyticsModel(string name, string json);
        /// <summary>
        /// extraProperties is string-keyed with string values, unlike the object-keyed attribute
        /// dictionaries used for Firebase events.
        /// </summary>
        void TrackScreenName(string name, string className, IDictionary<string, string> extraProperties = null);
        void TrackOsaEvent(string clickUrl);
        void TrackAutoLoginStatus(bool isEnabled);

        void PixelSearchTrack(PixelTrackData pixelTrackData);
        
        /// <summary>
        /// isFirstOrientationDetected defaults to false, so callers must set it explicitly to mark
        /// the first detection.
        /// </summary>
        void TrackDeviceOrientation(bool isFirstOrientationDetected = false);
    }
}
