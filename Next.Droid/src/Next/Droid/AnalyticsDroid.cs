/*
 * Builds Firebase Analytics events on Android from app models and from JSON messages, and forwards
 * some of them to Branch, Facebook, pixel, Exponea and Syte tracking. Each typed product
 * collection is turned into an array of per-item Bundles by a matching BundleItem overload and
 * stored under the items key. AddAttributesTo then merges the caller's attributes, splits long
 * strings into 90-character pieces and adds session-wide fields before the event is logged. JSON
 * enters through ProcessJsonWebResponse, which routes on its event, link and step fields, or
 * through TrackBridgeEvent, which logs a flat JSON object under a given name. The only state
 * shared between calls is the last reported page type and a Syte tracker that is resolved on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;
using BranchXamarinSDK;
using Firebase.Analytics;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using TelmeZo;
using TelmeZo.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Services.Syte;
using AlmeTix.Shared.ViewModels.Interfaces;
using Xamarin.Essentials;
using BagItem = AlmeTix.Shared.Services.Order.BagItem;
using SearchItem = AlmeTix.Shared.Models.SearchItem;

namespace Next.Droid
{
    /// <summary>
    /// Implements the analytics service on top of the shared base class. All service dependencies
    /// except the client session are pulled from the Ioc container in field initialisers, so every
    /// one of those services must be registered before an instance is created, because
    /// GetRequiredService throws otherwise.
    /// </summary>
    public class AnalyticsDroid : BaseAnalyticsService, IAnalyticsService
    {
        /// <summary>
        /// Last page_type value reported from a JSON message. ProcessJsonWebResponse logs a
        /// page_type event only when the incoming value differs from this, so the same page type
        /// sent repeatedly is reported once until a different one arrives.
        /// </summary>
        private string _webPageType;
        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        /// <summary>
        /// Taken from the application context when the instance is built, so events can be logged
        /// from any screen without an activity reference.
        /// </summary>
        private FirebaseAnalytics _firebaseAnalytics = FirebaseAnalytics.GetInstance(Xamarin.Essentials.Platform.AppContext);
        private readonly IClientSession _clientSession;
        /// <summary>
        /// Filled in the constructor with the 20 keys "&amp;cd0" through "&amp;cd19".
        /// </summary>
        private List<string> customDimensionCode;
        /// <summary>
        /// Event-level currency added to product events, whatever the session currency is. The
        /// recommended-item bundles carry their own per-item currency from the app config instead.
        /// </summary>
        private const string CurrencyCode = "GBP";
        /// <summary>
        /// Left null at construction and resolved from the container the first time
        /// ProcessJsonWebResponse runs.
        /// </summary>
        private ISyteEventTracking _syteEventTracking;
        /// <summary>
        /// Screen names that also raise a Facebook ViewPage event. IsScreenNameTrackedByFb
        /// additionally accepts any name starting with "Web_".
        /// </summary>
        private static readonly HashSet<string> ScreenNamesTrackedByFb = new HashSet<string>(new[]
        {
            "Home",
            "Cart",
            "Favourites"
        });

        private readonly IExponeaTrackingService _exponeaTrackingService = Ioc.Default.GetRequiredService<IExponeaTrackingService>();
        private readonly IFacebookService _facebookService = Ioc.Default.GetRequiredService<IFacebookService>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IPixelTrackingService _pixelTrackingService = Ioc.Default.GetRequiredService<IPixelTrackingService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IManualAudienceSegmentSource _masSource = Ioc.Default.GetRequiredService<IManualAudienceSegmentSource>();
        private readonly WebBridgeHelper _webBridgeHelper = new WebBridgeHelper();
        /// <summary>
        /// The session is passed to the base class and also kept locally, because country,
        /// language, currency and bag data are read from it on every event.
        /// </summary>
        public AnalyticsDroid(IClientSession clientSession) : base(clientSession)
        {
            _clientSession = clientSession;

            customDimensionCode = new List<string>();
            // Produces exactly 20 entries, numbered 0 to 19.
            for (int i = 0; i < 20; ++i)
            {
                customDimensionCode.Add("&cd" + i);
            }
        }

        /// <summary>
        /// Sends a custom-named Branch event. A BranchException is caught and dropped, so a Branch
        /// failure never reaches the caller.
        /// </summary>
        public void TagEvent(string name)
        {
            var branchEvent = new BranchEvent(name);
            try
            {
                Branch.GetInstance().SendEvent(AddRpidToBranchEvent(branchEvent));
            }
            catch (BranchException)
            {
            }
        }

        /// <summary>
        /// Unlike the string overload, this one has no try/catch, so a BranchException thrown by
        /// SendEvent reaches the caller.
        /// </summary>
        public void TagEvent(BranchEventType branchEventType)
        {
            var branchEvent = new BranchEvent(branchEventType);
            Branch.GetInstance().SendEvent(AddRpidToBranchEvent(AddRpidToBranchEvent(branchEvent)));
        }

        /// <summary>
        /// Logs one event with a single parameter. If the action or the param is null, nothing is
        /// sent. Because a non-null dictionary always reaches AddAttributesTo, the session-wide
        /// fields such as logged_in_status and site_country are added as well.
        /// </summary>
        public void SendEventToFirebase(string category, string action, string param)
        {
            if (action == null || param == null)
            {
                return;
            }
            var bundle = new Bundle();
            var attributes = new Dictionary<object, object>
            {
                { action, param }
            };

            AddAttributesTo(bundle, attributes);
            FirebaseLogEvent(category, bundle);
        }

        /// <summary>
        /// Logs a flat attribute dictionary built from bridge JSON. A null dictionary gives a
        /// bundle with no attributes and none of the session-wide fields.
        /// </summary>
        public void SendWebEventToFirebase(string eventCategory, IDictionary<object, object> attributes)
        {
            var bundle = new Bundle();
            AddAttributesTo(bundle, attributes);
            FirebaseLogEvent(eventCategory, bundle);
        }

        public void SendEventToFirebase(string category, IDictionary<object, object> eventParams)
        {
            var bundle = new Bundle();
            AddAttributesTo(bundle, eventParams);
            FirebaseLogEvent(category, bundle);
        }

        /// <summary>
        /// Sends a single bag item as a flat bundle at index 0 instead of an items array. If
        /// additionalAttributes is left null, the session-wide fields are not added.
        /// </summary>
        public void SendEventToFirebase(string category, string itemListName, IShoppingBagItemViewModel item, IDictionary<object, object> additionalAttributes = null)
        {
            Bundle bundle = BundleItem(item, 0, itemListName);
            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(category, bundle);
        }

        /// <summary>
        /// Builds one bundle per bag item in list order, with indexes starting at 0, and passes
        /// itemListId through to every item. A null list sends the event without an items entry.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, IList<BagItem> items, IDictionary<object, object> additionalAttributes = null, string itemListId = "")
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                foreach (var item in items)
                {
                    itemArray[index] = BundleItem(item, index, itemListName, itemListId);
                    index++;
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray);
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(eventCategory, bundle);
        }

        /// <summary>
        /// The main custom item always takes slot 0. Every add-on whose type is not "card"
        /// (compared without case) follows from slot 1. For example, three add-ons with one card
        /// give an array of length 3. This overload logs straight through _firebaseAnalytics, which
        /// has the same effect as FirebaseLogEvent.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, CustomItemModel item, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();
            if (item != null)
            {
                // The filter is a deferred query, so it runs twice: once for Count and once in the
                // loop. Both passes must see the same add-ons for the array size to match.
                var add = item.CustomItemAddons.Where(a => !a.AddonType.Equals("card", StringComparison.OrdinalIgnoreCase));
                var addArray = new Bundle[1 + add.Count()];
                addArray[0] = BundleItem(item, 0, itemListName);

                int index = 1;
                foreach (var i in add)
                {
                    addArray[index] = BundleItem(i, index, itemListName);
                    index++;
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, addArray);
            }
            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            _firebaseAnalytics.LogEvent(eventCategory, bundle);
        }

        /// <summary>
        /// Same flow as the bag-item list overload, but with no list id on the items.
        /// </summary>
        public void SendEventToFirebase(string category, string itemListName, IReadOnlyList<IShoppingBagItemViewModel> items, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                foreach (var item in items)
                {
                    itemArray[index] = BundleItem(item, index, itemListName);
                    index++;
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray);
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(category, bundle);
        }

        /// <summary>
        /// When items is non-null, additionalAttributes must hold the ListName key, because the
        /// dictionary indexer throws if the key is missing. The same value is then also copied into
        /// the event by AddAttributesTo.
        /// </summary>
        public void SendEventToFirebase(string category, IList<RecommendedItem> items, IDictionary<object, object> additionalAttributes)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                var listName = additionalAttributes[_firebaseStrings.ListName].ToString();
                foreach (var item in items)
                {
                    itemArray[index] = BundleItem(item, index, listName);
                    index++;
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray);
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(category, bundle);
        }

        /// <summary>
        /// Interface-typed counterpart of the overload above. It has the same ListName
        /// precondition, and its price prefers a positive sale price.
        /// </summary>
        public void SendEventToFirebase(string category, IList<IRecommendedItem> items, IDictionary<object, object> additionalAttributes)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                var listName = additionalAttributes[_firebaseStrings.ListName].ToString();
                foreach (var item in items)
                {
                    itemArray[index] = BundleItem(item, index, listName);
                    index++;
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray);
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(category, bundle);
        }

        /// <summary>
        /// Reports search results. For clearance items, the price is first replaced in place with
        /// the first option's price, so the caller's SearchItem objects are changed.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, IList<SearchItem> items, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                foreach (var item in items)
                {
                    // The price only changes when IsClearance is true and the first option has a
                    // non-null price. Otherwise the existing price is kept.
                    item.Price = item.IsClearance ? item.ItemOptions?.FirstOrDefault()?.Price ?? item.Price : item.Price;
                    
                    // Only selection and list-view events report the result's own search position.
                    // For example, a SearchPosition of "7" stores index 7 in whichever array slot
                    // the item occupies. int.Parse throws on a non-numeric position.
                    if (string.Equals(eventCategory, "select_item", StringComparison.OrdinalIgnoreCase) || string.Equals(eventCategory, "view_item_list", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(item.SearchPosition))
                        {
                            itemArray[index] = BundleItem(item, int.Parse(item.SearchPosition), itemListName);
                            index++;
                            continue;
                        }
                    }

                    itemArray[index] = BundleItem(item, index, itemListName);
                    index++;
                }

                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray.ToArray());
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(eventCategory, bundle);
        }
        /// <summary>
        /// Reports product-list search items. Each item's colourway is matched on item number using
        /// ItemCodeComparer, and only items with a matched colourway get a bundle.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, IList<AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchItem> items, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                foreach (var item in items)
                {
                    var colourway = item.ProductSummary?.Colourways?.Where(y => ItemCodeComparer.Default.Equals(y.ItemNumber, item.ItemNumber)).FirstOrDefault();

                    if (colourway != null)
                    {
                        // For selection and list-view events, a search position of 0 or more is
                        // reported as the index. A negative value falls back to the running slot
                        // index.
                        if (string.Equals(eventCategory, "select_item", StringComparison.OrdinalIgnoreCase) || string.Equals(eventCategory, "view_item_list", StringComparison.OrdinalIgnoreCase))
                        {
                            if (colourway.SearchPosition >= 0)
                            {
                                itemArray[index] = BundleItem(item, colourway, colourway.SearchPosition, itemListName);
                                index++;
                                continue;
                            }
                        }

                        itemArray[index] = BundleItem(item, colourway, index, itemListName);
                    }
                    index++;
                }

                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray.ToArray());
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(eventCategory, bundle);
        }
        /// <summary>
        /// Only DefaultPlpItem entries produce bundles. They are packed from slot 0, so the
        /// reported index counts only those items, not their position in the original list.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, IReadOnlyList<BasePlpItem> items, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];
                int index = 0;
                foreach (var baseItem in items)
                {
                    if (baseItem is DefaultPlpItem item)
                    {
                        itemArray[index] = BundleItem(item, index, itemListName);
                        index++;
                    }
                }

                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray.ToArray());
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(eventCategory, bundle);
        }

        /// <summary>
        /// Shopping-list items are bundled in order, with indexes starting at 0. The item price
        /// comes from GetAnalyticsPrice.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, IList<ShoppingListItem> items, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();

            if (items != null)
            {
                var itemArray = new Bundle[items.Count];

                int index = 0;
                foreach (var item in items)
                {
                    itemArray[index] = BundleItem(item, index, itemListName);
                    index++;
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray);
            }

            bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
            AddAttributesTo(bundle, additionalAttributes);
            FirebaseLogEvent(eventCategory, bundle);
        }

        /// <summary>
        /// Used for JSON checkout and purchase flows. Unlike the public overloads, it adds no
        /// event-level currency, so the currency has to come from additionalAttributes.
        /// </summary>
        private void SendEventToFirebase(string eventCategory, IList<JToken> itemsList, IDictionary<object, object> additionalAttributes = null)
        {
            var bundle = new Bundle();
            if (itemsList != null)
            {
                var itemArray = new Bundle[itemsList.Count];

                for (var i = 0; i < itemsList.Count; i++)
                {
                    // Every product token goes through the JSON BundleItem, which requires the
                    // fields listed there to be present.
                    itemArray[i] = BundleItem(itemsList[i]);
                }
                bundle.PutParcelableArrayList(_firebaseStrings.Items, itemArray);
            }

            AddAttributesTo(bundle, additionalAttributes);
            _firebaseAnalytics.LogEvent(eventCategory, bundle);
        }

        /// <summary>
        /// The index is the item's slot in the list. The same price fills both value and price. The
        /// item list name is only stored when it is non-empty, and the category comes from
        /// ProductType with no length limit applied.
        /// </summary>
        private Bundle BundleItem(RecommendedItem item, int index, string itemListName)
        {
            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item.ProductTitle ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item.ItemNumber ?? string.Empty).ToString()));
            bundle.PutInt(_firebaseStrings.Quantity, 1);
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutDouble(_firebaseStrings.Value, item.Price);
            bundle.PutDouble(_firebaseStrings.Price, item.Price);
            bundle.PutString(_firebaseStrings.Currency, _clientSession.AppConfig.CurrencyCode);
            if (!string.IsNullOrEmpty(itemListName))
            {
                bundle.PutString(_firebaseStrings.ItemListName, itemListName);
            }
            bundle.PutString(_firebaseStrings.ItemCategory, (item.ProductType ?? string.Empty));
            return bundle;
        }

        private Bundle BundleItem(IRecommendedItem item, int index, string itemListName)
        {
            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item.ProductTitle ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item.ItemNumber ?? string.Empty).ToString()));
            bundle.PutInt(_firebaseStrings.Quantity, 1);
            bundle.PutInt(_firebaseStrings.Index, index);
            // A sale price is used only when it is positive. For example, SalePrice 15 and Price
            // 20 give 15, while a null or zero sale price gives 20. A null price in turn gives 0.
            bundle.PutDouble(_firebaseStrings.Value, item.SalePrice.GetValueOrDefault() > 0 ? item.SalePrice.GetValueOrDefault() : item.Price.GetValueOrDefault());
            bundle.PutDouble(_firebaseStrings.Price, item.SalePrice.GetValueOrDefault() > 0 ? item.SalePrice.GetValueOrDefault() : item.Price.GetValueOrDefault());
            bundle.PutString(_firebaseStrings.Currency, _clientSession.AppConfig.CurrencyCode);
            if (!string.IsNullOrEmpty(itemListName))
            {
                bundle.PutString(_firebaseStrings.ItemListName, itemListName);
            }
            bundle.PutString(_firebaseStrings.ItemCategory, (item.ProductType ?? string.Empty));
            return bundle;
        }

        /// <summary>
        /// The string price is parsed with the invariant culture, so "12.99" gives 12.99 and an
        /// unparsable value gives 0.
        /// </summary>
        private Bundle BundleItem(IShoppingBagItemViewModel item, int index, string itemListName)
        {
            if (!double.TryParse(item.BagItem.Price ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out var price))
            {
                price = 0;
            }

            // Bag items flagged as CIST are reported under the list name "Stock Reserve", whatever
            // list name was passed in.
            var newItemListName = item.BagItem?.IsCistItem == true ? "Stock Reserve" : itemListName;

            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item.BagItem.Description ?? string.Empty).ToString()));
            // Hyphens are removed from the item number, so "123-456" is reported as "123456". A
            // missing item number gives an empty id.
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.BagItem?.ItemNumber?.Replace("-", "") ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemVariant, ReduceLongValueIfNeeded((item.BagItem.OptionNo ?? string.Empty).ToString()));
            bundle.PutDouble(_firebaseStrings.Value, price);
            bundle.PutDouble(_firebaseStrings.Price, price);
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutString(_firebaseStrings.ItemCategory, ReduceLongValueIfNeeded((item.BagItem.ItemCategory ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemCategory4, ReduceLongValueIfNeeded((item.BagItem.Department ?? string.Empty).ToString()));
            // A missing bag item or quantity is reported as quantity 1. The brand is always sent
            // empty for this item type.
            bundle.PutInt(_firebaseStrings.Quantity, item.BagItem?.Quantity ?? 1);
            bundle.PutString(_firebaseStrings.ItemBrand, "");
            bundle.PutString(_firebaseStrings.ItemListName, newItemListName);

            return bundle;
        }

        /// <summary>
        /// Maps an order bag item. The id has its hyphens removed, the numeric price fills both
        /// price and value, and a null list id becomes an empty string.
        /// </summary>
        private Bundle BundleItem(BagItem item, int index, string itemListName, string itemListId)
        {
            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.ItemNumber?.Replace("-", "") ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemBrand, ReduceLongValueIfNeeded((item.Brand ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item?.ItemName ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemVariant, ReduceLongValueIfNeeded((item?.OptionNumber ?? string.Empty).ToString()));
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutInt(_firebaseStrings.Quantity, item?.Quantity ?? 1);
            bundle.PutString(_firebaseStrings.ItemCategory, ReduceLongValueIfNeeded((item?.ItemCategory ?? string.Empty).ToString()));
            bundle.PutDouble(_firebaseStrings.Price, item.Price);
            bundle.PutDouble(_firebaseStrings.Value, item.Price);
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);
            bundle.PutString(_firebaseStrings.ItemListId, itemListId ?? "");
            return bundle;
        }

        private Bundle BundleItem(CustomItemModel item, int index, string itemListName)
        {
            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.ItemId?.Replace("-", "") ?? string.Empty).ToString()));
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutInt(_firebaseStrings.Quantity, item != null ? item.Qty : 1);
            bundle.PutString(_firebaseStrings.ItemCategory, ReduceLongValueIfNeeded((item?.ItemType ?? "").ToString()));
            bundle.PutDouble(_firebaseStrings.Price, Convert.ToDouble(item.Price));
            bundle.PutDouble(_firebaseStrings.Value, Convert.ToDouble(item.Price));
            bundle.PutString(_firebaseStrings.ItemName, item?.ItemType ?? "");
            bundle.PutString(_firebaseStrings.ItemVariant, item?.Option ?? "");
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);

            return bundle;
        }

        /// <summary>
        /// Add-ons mirror the custom item layout: the add-on type is used as both category and
        /// name, the variant is always empty, and quantity defaults to 1.
        /// </summary>
        private Bundle BundleItem(CustomItemAddOn item, int index, string itemListName)
        {
            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.AddonItemNumber?.Replace("-", "") ?? string.Empty).ToString()));
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutInt(_firebaseStrings.Quantity, item?.AddonQuantity ?? 1);
            bundle.PutString(_firebaseStrings.ItemCategory, ReduceLongValueIfNeeded((item?.AddonType ?? "").ToString()));
            bundle.PutDouble(_firebaseStrings.Price, Convert.ToDouble(item.AddonPrice));
            bundle.PutDouble(_firebaseStrings.Value, Convert.ToDouble(item.AddonPrice));
            bundle.PutString(_firebaseStrings.ItemName, item?.AddonType ?? "");
            bundle.PutString(_firebaseStrings.ItemVariant, "");
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);

            return bundle;
        }

        /// <summary>
        /// Price is parsed first. MinPrice is only tried when Price is present but unparsable. A
        /// null Price is replaced with "0" and parses successfully, so MinPrice is not consulted in
        /// that case. For example, Price "from" and MinPrice "9.50" give 9.50.
        /// </summary>
        private Bundle BundleItem(SearchItem item, int index, string itemListName)
        {
            if (!double.TryParse(item?.Price ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out var price))
            {
                if (!double.TryParse(item?.MinPrice ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out price))
                {
                    price = 0;
                }
            }

            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item?.Name ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.ItemNumber?.Replace("-", "") ?? string.Empty)));
            bundle.PutDouble(_firebaseStrings.Value, price);
            bundle.PutDouble(_firebaseStrings.Price, price);
            bundle.PutDouble(_firebaseStrings.Quantity, 1);
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutString(_firebaseStrings.ItemVariant, ReduceLongValueIfNeeded((item?.Colour ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemBrand, ReduceLongValueIfNeeded((item?.Brand ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemCategory, (item?.Department ?? string.Empty));
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);
            return bundle;
        }

        /// <summary>
        /// All product data comes from the colourway, with brand and department taken from the
        /// product summary. A missing colourway or price gives empty strings and a price of 0.
        /// </summary>
        private Bundle BundleItem(AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchItem searchItem, Colourway colourway, int index, string itemListName)
        {
            // The index passed in is reported as given. When no colourway is passed in, it is
            // looked up with plain == matching.
            colourway = colourway ?? searchItem.ProductSummary?.Colourways?.FirstOrDefault(c => c.ItemNumber  == searchItem.ItemNumber);

            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((colourway?.Title ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((colourway?.ItemNumber?.Replace("-", "") ?? string.Empty)));
            bundle.PutDouble(_firebaseStrings.Value, colourway?.ItemPrice?.Price?.MinPrice ?? 0);
            bundle.PutDouble(_firebaseStrings.Price, colourway?.ItemPrice?.Price?.MinPrice ?? 0);
            bundle.PutDouble(_firebaseStrings.Quantity, 1);
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutString(_firebaseStrings.ItemVariant, ReduceLongValueIfNeeded((colourway?.Colour ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemBrand, ReduceLongValueIfNeeded((searchItem?.ProductSummary?.Brand ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemCategory, (searchItem?.ProductSummary?.Department ?? string.Empty));
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);
            return bundle;
        }
        /// <summary>
        /// The parse result is not checked, so an unparsable or missing current price is reported
        /// as 0.
        /// </summary>
        private Bundle BundleItem(DefaultPlpItem item, int index, string itemListName)
        {
            double.TryParse(item?.CurrentColor?.CurrentPrice ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture, out var price);

            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item?.ProductName ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.ItemNumber?.Replace("-", "") ?? string.Empty)));
            bundle.PutDouble(_firebaseStrings.Value, price);
            bundle.PutDouble(_firebaseStrings.Price, price);
            bundle.PutDouble(_firebaseStrings.Quantity, 1);
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutString(_firebaseStrings.ItemVariant, ReduceLongValueIfNeeded((item?.CurrentColor?.Name ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemBrand, ReduceLongValueIfNeeded((item?.Brand ?? string.Empty)));
            bundle.PutString(_firebaseStrings.ItemCategory, (item?.CurrentColor?.Department ?? string.Empty));
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);

            return bundle;
        }

        /// <summary>
        /// The variant is not set for shopping-list items. Brand and department are sent without
        /// length trimming.
        /// </summary>
        private Bundle BundleItem(ShoppingListItem item, int index, string itemListName)
        {
            var bundle = new Bundle();
            bundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded((item.ItemDescription ?? string.Empty).ToString()));
            bundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded((item?.ItemNumber?.Replace("-", "") ?? string.Empty).ToString()));
            bundle.PutDouble(_firebaseStrings.Value, item.GetAnalyticsPrice());
            bundle.PutDouble(_firebaseStrings.Price, item.GetAnalyticsPrice());
            bundle.PutDouble(_firebaseStrings.Quantity, 1);
            bundle.PutInt(_firebaseStrings.Index, index);
            bundle.PutString(_firebaseStrings.ItemBrand, item.Brand ?? string.Empty);
            bundle.PutString(_firebaseStrings.ItemCategory, item.Department ?? string.Empty);
            bundle.PutString(_firebaseStrings.ItemListName, itemListName);
            return bundle;
        }

        /// <summary>
        /// Maps one product token from bridge JSON. Apart from price, each field read here (id,
        /// name, brand, variant, category, position, dimension21, 22, 23, 24, 26, 28 and quantity)
        /// must be present, because calling ToString or .Value on a missing token throws. Position
        /// is stored as a string, not an int.
        /// </summary>
        private Bundle BundleItem(JToken item)
        {
            // A missing or unparsable price leaves price at 0.
            double.TryParse(item.SelectToken("price")?.Value<string>(), NumberStyles.Any, CultureInfo.InvariantCulture, out var price);
            var itemBundle = new Bundle();
            itemBundle.PutString(_firebaseStrings.ItemId, ReduceLongValueIfNeeded(item.SelectToken("id").ToString() ?? ""));
            itemBundle.PutString(_firebaseStrings.ItemName, ReduceLongValueIfNeeded(item.SelectToken("name").ToString() ?? ""));
            itemBundle.PutString(_firebaseStrings.ItemBrand, ReduceLongValueIfNeeded(item.SelectToken("brand").ToString() ?? ""));
            itemBundle.PutString(_firebaseStrings.ItemVariant, ReduceLongValueIfNeeded(item.SelectToken("variant").ToString() ?? ""));
            itemBundle.PutString(_firebaseStrings.ItemCategory, item.SelectToken("category").ToString() ?? "");
            itemBundle.PutDouble(_firebaseStrings.Price, price);
            itemBundle.PutString(_firebaseStrings.Index, item.SelectToken("position").ToString() ?? "");
            itemBundle.PutString(_firebaseStrings.ItemCategory2, item.SelectToken("dimension22").ToString() ?? "");
            itemBundle.PutString(_firebaseStrings.ItemCategory3, item.SelectToken("dimension23").ToString() ?? "");
            itemBundle.PutString(_firebaseStrings.ItemCategory4, item.SelectToken("dimension28").ToString() ?? "");
            itemBundle.PutString(_firebaseStrings.ItemCategory5, item.SelectToken("dimension26").ToString() ?? "");
            itemBundle.PutInt(_firebaseStrings.Quantity, (item.SelectToken("quantity")?.Value<int>()).Value);
            itemBundle.PutString(_firebaseStrings.StockStatus, item.SelectToken("dimension21").ToString() ?? "");
            itemBundle.PutString(_firebaseStrings.ItemListName, item.SelectToken("dimension24").ToString() ?? "");

            return itemBundle;
        }

        /// <summary>
        /// Only the part before the first hyphen is parsed when the string contains one. A plain
        /// "12.50" gives 12.5, and null or unparsable text gives 0.
        /// </summary>
        private double ExtractPriceIfRange(string price)
        {
            var value = 0.0;

            if (price?.Contains("-") == true)
            {
                double.TryParse(price.Split('-')[0], NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                return value;
            }

            double.TryParse(price, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            return value;
        }

        /// <summary>
        /// Merges caller attributes into a bundle, then fills in session-wide fields. Null or empty
        /// values are skipped. The key "value" is stored as a double, and every other value is
        /// stored as one or more string chunks. Nothing at all is added when the dictionary is
        /// null, so callers pass an empty dictionary to get only the session-wide fields.
        /// </summary>
        private void AddAttributesTo(Bundle bundle, IDictionary<object, object> dictionary)
        {
            if (dictionary != null)
            {
                foreach (var item in dictionary)
                {
                    var value = item.Value?.ToString();

                    if (string.IsNullOrEmpty(value))
                        continue;

                    if (item.Key.ToString() == "value")
                    {
                        // If Value has dynamic Range for example "8.00-12.00" like case,
                        // the lower bound is extracted and used to ensure we do not break firebase event sending
                        var transformValue = ExtractPriceIfRange(item.Value?.ToString() ?? "0");
                        bundle.PutDouble(item.Key.ToString(), transformValue);
                        continue;
                    }

                    // A long value is spread over key, key_1, key_2 and so on. For example, a
                    // 150-character description becomes two entries of up to 90 characters.
                    var reducedValuesDict = ReduceValueIfRequired(item.Key.ToString(), value);
                    foreach (var reducedValue in reducedValuesDict)
                    {
                        bundle.PutString(reducedValue.Key, reducedValue.Value);
                    }
                }
                // The session-wide fields below never overwrite a value the caller already
                // supplied.
                if (!bundle.ContainsKey("logged_in_status"))
                {
                    bundle.PutString("logged_in_status", ReduceLongValueIfNeeded(TelmeZo.Models.ClientSession.Current.IsLoggedIn ? "true" : "false"));
                }
                if (!bundle.ContainsKey("rpid"))
                {
                    bundle.PutString("rpid", ReduceLongValueIfNeeded(TelmeZo.Models.ClientSession.Current?.AppCookies?.RPId));
                }
                // selected_country is written only together with site_country. If the caller
                // supplied site_country, selected_country is not added.
                if (!bundle.ContainsKey("site_country"))
                {
                    bundle.PutString("site_country", ReduceLongValueIfNeeded(_clientSession.Country?.CountryCode?.ToUpper() ?? string.Empty));
                    bundle.PutString("selected_country", ReduceLongValueIfNeeded(_clientSession.Country?.CountryCode?.ToUpper() ?? string.Empty));
                }
                if (!bundle.ContainsKey("site_language"))
                {
                    bundle.PutString("site_language", ReduceLongValueIfNeeded(_clientSession.Country?.SelectedLanguage?.ISOLanguageCode?.ToUpper() ?? string.Empty));
                }

                // Time Stamp used for uniquely identify hit-data in the reports when event is being fired at same time
                bundle.PutString("hit_timestamp", string.Format("{0} ms", TimestampInMilliseconds));

                // Manual Audience Segment (MAS)
                var manualAudienceSCVal = _masSource.ManualAudienceSegment?.Replace("ID=", "").Replace("|", ", ");

                var reducedMasIdValuesDict = ReduceValueIfRequired("mas_id", manualAudienceSCVal);
                foreach (var (key, value) in reducedMasIdValuesDict)
                {
                    bundle.PutString(key, value);
                }
            }
        }
        /// <summary>
        /// Always sends a Purchase event. A separate New_Customer or Existing_Customer event
        /// follows only when newCustomer is known, and null skips it. Both events receive the same
        /// customer data, and any BranchException is swallowed.
        /// </summary>
        public void TagOrderCompleteBranchEvents(SessionBag sessionBag, string transactionID, bool? newCustomer)
        {
            try
            {
                var branchEvent = new BranchEvent(BranchEventType.Purchase);
                AttachBranchCustomerData(sessionBag, transactionID, newCustomer, branchEvent);

                var branchNewCustomerEvent =
                    new BranchEvent(newCustomer == true ? "New_Customer" : "Existing_Customer");
                AttachBranchCustomerData(sessionBag, transactionID, newCustomer, branchNewCustomerEvent);

                Branch.GetInstance().SendEvent(AddRpidToBranchEvent(branchEvent));
                if (newCustomer != null)
                {
                    Branch.GetInstance().SendEvent(AddRpidToBranchEvent(branchNewCustomerEvent));
                }
            }
            catch (BranchException)
            {
            }
        }

        /// <summary>
        /// Takes the item number of the last bag item.
        /// </summary>
        private string GetLastItemPurchasedFromList(SessionBag sessionBag)
        {
            return (sessionBag?.Items?.LastOrDefault()?.ItemNumber).ToString() ?? "";
        }

        /// <summary>
        /// Sends the standard CompleteRegistration Branch event with a "Registration Started"
        /// description. Branch exceptions are caught and dropped.
        /// </summary>
        public void TagCustomerRegistrationStartedBranchEvent()
        {
            var branchEvent = new BranchEvent(BranchEventType.CompleteRegistration);
            branchEvent.SetDescription("Registration Started");
            try
            {
                Branch.GetInstance().SendEvent(AddRpidToBranchEvent(branchEvent));
            }
            catch (BranchException)
            {
            }
        }
        /// <summary>
        /// Custom data is attached only when Rpid holds a non-empty string. The same event instance
        /// is returned, so calls can be nested.
        /// </summary>
        BranchEvent AddRpidToBranchEvent(BranchEvent branchEvent)
        {
            if (!Rpid.IsNullOrEmpty())
                branchEvent.AddCustomData("RPIDForBranch", Rpid);

            return branchEvent;
        }

        private string Rpid = "";

        /// <summary>
        /// Adds country and language only when both are known, and never replaces keys that are
        /// already present. The passed dictionary is changed in place. This uses LanguageCode,
        /// whereas AddAttributesTo uses the ISO language code.
        /// </summary>
        IDictionary<string, string> AddCountryAndLanguage(IDictionary<string, string> attributes = null)
        {
            if (attributes == null)
            {
                attributes = new Dictionary<string, string>();
            }

            var selectedCountry = _clientSession.Country?.CountryCode;

            if (selectedCountry != null)
            {
                var selectedLanguage = _clientSession.Country?.SelectedLanguage?.LanguageCode;

                if (selectedLanguage != null)
                {
                    if (!attributes.ContainsKey("site_country"))
                    {
                        attributes.Add("site_country", selectedCountry);
                    }

                    if (!attributes.ContainsKey("site_country_language"))
                    {
                        attributes.Add("site_country_language", selectedLanguage);
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// The rpid property also becomes the Firebase user id, unlowered. Every property value is
        /// stored lower-cased, so "True" is saved as "true". A null value throws on ToLower.
        /// </summary>
        public void SetFirebaseUserProperty(string propertyName, string propertyValue)
        {
            if (propertyName == "rpid")
            {
                _firebaseAnalytics.SetUserId(propertyValue);
            }
            _firebaseAnalytics.SetUserProperty(propertyName, propertyValue.ToLower());
        }

        /// <summary>
        /// Parses one JSON message and routes it to the matching Firebase, Branch, pixel, Exponea
        /// or Syte tracking. It returns true when a named case handled the message, or when a
        /// default-branch rule handled it or chose to stay silent. It returns false when the
        /// generic fallback event was logged or any exception occurred, including invalid JSON.
        /// </summary>
        public bool ProcessJsonWebResponse(string json)
        {
            bool processAnalytics = true;
            var bundle = new Bundle();
            try
            {
                if (_syteEventTracking == null)
                {
                    _syteEventTracking = Ioc.Default.GetRequiredService<ISyteEventTracking>();
                }
                var jsonObject = JObject.Parse(json);
                // The command variable is reused later as scratch output for other lookups.
                // commandString is captured first so the original command survives for the generic
                // fallback event name.
                jsonObject.TryGetValue("event", out var eventValue);
                jsonObject.TryGetValue("command", out var command);
                jsonObject.TryGetValue("newCustomer", out var newCustomer);
                var eventValueString = eventValue?.ToString();
                var commandString = command?.ToString();

                JToken ecommerce = null;
                // The ecommerce object is only read when an event name exists. The checkout and
                // transaction cases dereference it directly, so a missing ecommerce object throws
                // and the method returns false.
                if (!eventValueString.IsNullOrEmpty())
                {
                    jsonObject.TryGetValue("ecommerce", out ecommerce);
                }

                if(jsonObject.TryGetValue("page_type", out var pageType))
                {
                    var pageTypeStr = pageType?.ToString();

                    // The same bundle instance is reused by later branches, so after a page-type
                    // change those branches also carry the page_type field.
                    if(pageTypeStr != null && _webPageType != pageTypeStr)
                    {
                        _webPageType = pageTypeStr;
                        bundle.PutString("page_type", _webPageType);
                        AddAttributesTo(bundle, new Dictionary<object, object>());
                        FirebaseLogEvent("page_type",bundle);
                    }
                }

                switch (eventValueString)
                {
                    case "checkoutOption":
                        {
                            // The checkout option is only reported for step "2", as
                            // add_shipping_info.
                            if (!ecommerce.HasValues)
                                break;

                            var checkoutOption = ecommerce.SelectToken("checkout_option");
                            if (checkoutOption == null)
                                break;

                            var actionField = checkoutOption?.SelectToken("actionField");

                            var checkoutOptionStep = actionField?.SelectToken("step")?.ToString();
                            var shippingTier = actionField?.SelectToken("option")?.ToString();

                            if (checkoutOptionStep == "2")
                            {
                                var options = new Dictionary<object, object>
                                {
                                    { _firebaseStrings.Currency, _clientSession.ContentConfig?.Currency?.Code ?? "".ToUpper() ?? string.Empty },
                                    { "delivery_method_selected", jsonObject.TryGetValue("delivery_method_selected", out command) ? command?.ToString() ?? "" : ""},
                                    { "delivery_method", jsonObject.TryGetValue("delivery_method", out command) ? command?.ToString() ?? "" : ""},
                                    { "delivery_date", jsonObject.TryGetValue("delivery_date", out command) ? command?.ToString() ?? "" : ""},
                                    { "delivery_date_slot", jsonObject.TryGetValue("delivery_date_slot", out command) ? command?.ToString() ?? "" : ""},
                                    { "delivery_next_day", jsonObject.TryGetValue("delivery_next_day", out command) ? command?.ToString() ?? "" : ""},
                                    { "shipping_tier", shippingTier ?? ""},
                                    { "delivery_date_selected", jsonObject.TryGetValue("delivery_date_selected", out command) ? command?.ToString() ?? "" : ""}
                                };

                                // Products here are read from the top level of the message, not
                                // from ecommerce. If they are missing, GetTotalValue throws and
                                // the method returns false.
                                jsonObject.TryGetValue("products", out var products);
                                var productList = products;
                                // The total is the sum of price times quantity over the products.
                                // For example, two items at 10.00 plus one at 5 give 25.
                                options.Add(_firebaseStrings.Value, GetTotalValue(productList));
                                SendEventToFirebase("add_shipping_info", productList?.ToList(), options);
                            }

                            break;
                        }
                    case "ee-checkout":
                        {
                            var checkout = ecommerce.SelectToken("checkout");
                            var purchase = ecommerce.SelectToken("purchase");
                            var currencyCode = ecommerce.SelectToken("currencyCode")?.ToString();

                            if (checkout == null)
                                break;

                            var actionField = checkout.SelectToken("actionField");
                            var products = ecommerce.SelectToken("products");

                            // Only step "2" of the checkout starts begin_checkout. The products
                            // here come from ecommerce, not from the checkout object.
                            if (actionField.SelectToken("step")?.ToString() == "2")
                            {
                                var totalValue = GetTotalValue(products);
                                var option = new Dictionary<object, object>
                                {
                                    { _firebaseStrings.Currency, currencyCode ?? "" },
                                    { _firebaseStrings.Value, totalValue }
                                };

                                SendEventToFirebase("begin_checkout", option);
                                if(_featureService.IsFeatureActive("SyteEventTracking", null))
                                {
                                     // The Syte call runs on a background task and is not awaited,
                                     // so a Syte failure neither delays nor blocks the Firebase
                                     // event.
                                     _ = Task.Run(() => _syteEventTracking.TrackSyteCheckoutStartAsync("checkout", _clientSession.CurrentSession.Bag.Items).FireAndForget());
                                }
                            }

                            break;
                        }
                    case "ee-transaction":
                        {
                            // A transaction needs both purchase and purchase.products. Without
                            // either, nothing is sent.
                            var purchase = ecommerce.SelectToken("purchase");
                            var currencyCode = ecommerce.SelectToken("currencyCode");

                            if (purchase == null) break;
                            var products = purchase.SelectToken("products");
                            if (products == null) break;

                            var transactionID = string.Empty;
                            var totalPrice = 0.0;
                            var shippingPaid = 0.0;
                            var purchaseObject = new Dictionary<object, object>();
                            var actionField = purchase.SelectToken("actionField");
                            // When actionField is absent, the transaction id stays empty and value
                            // and shipping stay 0. Those defaults then flow into the Branch, pixel
                            // and Exponea calls.
                            if (actionField != null)
                            {
                                transactionID = actionField.SelectToken("id")?.Value<string>() ?? string.Empty;
                                bundle.PutString("transaction_id", transactionID);
                                purchaseObject.Add("transaction_id", transactionID);

                                var affiliation = actionField.SelectToken("affiliation")?.Value<string>() ?? string.Empty;
                                bundle.PutString("affiliation", affiliation);
                                purchaseObject.Add("affiliation", affiliation);

                                // Revenue becomes both the event value and the total used for the
                                // session bag and the Syte checkout total.
                                var revenue = actionField.SelectToken("revenue")?.Value<double>() ?? 0;
                                bundle.PutDouble("value", revenue);
                                purchaseObject.Add("value", revenue);
                                totalPrice = revenue;

                                var shipping = actionField.SelectToken("shipping")?.Value<double>() ?? 0;
                                bundle.PutDouble("shipping", shipping);
                                purchaseObject.Add("shipping", shipping);
                                shippingPaid = shipping;

                                var coupon = actionField.SelectToken("coupon")?.Value<string>() ?? string.Empty;
                                bundle.PutString("coupon", coupon);
                                purchaseObject.Add("coupon", coupon);

                                var currency = currencyCode?.Value<string>() ?? string.Empty;
                                bundle.PutString("currency", currency);
                                purchaseObject.Add("currency", currency);
                            }

                            Bundle[] itemList = CreateItemsBundle(products);

                            // newCustomer is read from the top level of the message. When it is
                            // missing, the first_purchase attribute is null, so AddAttributesTo
                            // skips it.
                            bool? isNewCustomer = newCustomer?.Value<bool>();
                            purchaseObject.Add("first_purchase", isNewCustomer?.ToString());
                            AddAttributesTo(bundle, new Dictionary<object, object>());

                            // The reconstructed session bag feeds the Branch purchase events, the
                            // pixel purchase and the Syte checkout completion.
                            var sessionBag = _webBridgeHelper.CreateSessionBag(products, totalPrice, shippingPaid);
                            sessionBag.Currency = currencyCode?.Value<string>() ?? string.Empty;

                            TagOrderCompleteBranchEvents(sessionBag, transactionID, isNewCustomer);
                            var pixelTrackData = new PixelTrackData(PixelTrackType.Purchase, true, "checkout",
                                PixelTrackType.Purchase.ToString())
                            {
                                Bag = sessionBag,
                                OrderID = transactionID ?? string.Empty
                            };
                            _pixelTrackingService.Track(pixelTrackData);
                            bundle.PutParcelableArrayList("items", itemList);
                            // Items are added to purchaseObject only after this call. This keeps
                            // the Bundle array from being turned into a string attribute on the
                            // Firebase event, and its presence later tells the Exponea tracking to
                            // send per-item events.
                            SendEventToFirebase("purchase", products.ToList(), purchaseObject);
                            purchaseObject.Add("items", itemList);
                            TrackExponeaPurchaseEvent(purchaseObject, products);

                            if (_featureService.IsFeatureActive("SyteEventTracking", null))
                            {
                                _ = Task.Run(() => _syteEventTracking.TrackSyteCheckoutCompleteAsync("checkout_complete", sessionBag.Items, totalPrice, transactionID).FireAndForget());
                            }
                        }

                        break;
                    case "checkout":
                        {
                            var currencyCode = ecommerce.SelectToken("currencyCode");
                            var checkout = ecommerce.SelectToken("checkout");

                            if (checkout == null)
                                break;

                            var actionField = checkout.SelectToken("actionField");
                            var products = checkout.SelectToken("products");

                            // Step "3" is reported as add_payment_info. Products come from
                            // checkout.products here, unlike the ee-checkout case.
                            if (actionField.SelectToken("step")?.ToString() == "3")
                            {
                                var itemList = CreateItemsBundle(products);
                                var option = new Dictionary<object, object>
                                {
                                    { _firebaseStrings.Currency, (currencyCode)?.ToString() ?? "" },
                                    { _firebaseStrings.Value, GetTotalValue(products) }
                                };

                                AddAttributesTo(bundle, new Dictionary<object, object>());
                                bundle.PutParcelableArrayList("items", itemList);
                                SendEventToFirebase("add_payment_info", products.ToList(), option);
                            }

                            break;
                        }
                    case "deliveryData":
                        {
                            // Every scalar, object and array property of the message becomes an
                            // attribute, and known user-property keys are also stored as user
                            // properties on the way.
                            var deliveryData = CreateDictionaryFromJObject(jsonObject);
                            SendEventToFirebase("delivery", deliveryData);
                        }
                        break;
                    case "registrationcompleted":
                        SendEventToFirebase("registration", "action", "registration_complete");
                        break;
                    case "paymentData":
                        // A payment event is sent only when page_type is "checkoutWaysToPay",
                        // compared without case.
                        if(jsonObject.TryGetValue("page_type", out var value))
                        {
                            var valueStr = value?.ToString();
                            if(valueStr != null && valueStr.Equals("checkoutWaysToPay",StringComparison.OrdinalIgnoreCase))
                            {
                                SendEventToFirebase("payment", "action", "payment");
                            }
                        }
                        break;
                    // Link-driven messages are handled here in order. The first rule that matches
                    // breaks out of the switch. Messages that match none of them fall through to
                    // the generic fallback event at the end.
                    default:
                        var addSignInEvent = false;

                        if (jsonObject.TryGetValue("link_category", out command))
                        {
                            // An input link that has a link_name becomes a registration_input
                            // event named after the link.
                            if (string.Equals(command?.ToString(), "input", StringComparison.OrdinalIgnoreCase) &&
                                jsonObject.TryGetValue("link_name", out var linkName))
                            {
                                var eventName = linkName.ToString();
                                SendEventToFirebase("registration_input", "action", eventName);
                                break;

                            }
                            // For GB sessions, a hyperlink link category turns off the generic
                            // fallback event below, while the more specific rules still apply.
                            if (string.Equals(_clientSession?.Country?.CountryCode, "gb", StringComparison.OrdinalIgnoreCase)) {
                                    addSignInEvent = string.Equals(command?.ToString(), "hyperlink", StringComparison.OrdinalIgnoreCase);
                            }
                        }

                        if (jsonObject.TryGetValue("link_name", out command))
                        {
                            var commandVal = command?.ToString();
                            if (commandVal != null)
                            {
                                // The forgotten-password link is recognised by its translated
                                // text. It ends processing whether or not the link_id is "click".
                                if (string.Equals(_translationProvider.Translate("Forgotten Password"),
                                        commandVal, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (jsonObject.TryGetValue("link_id", out command) &&
                                        string.Equals(command?.ToString(), "click", StringComparison.OrdinalIgnoreCase))
                                    {
                                        SendEventToFirebase("account", "forgotten_password", "true");
                                    }
                                    break;
                                }
                                else if (string.Equals(commandVal, "sign-up-now", StringComparison.OrdinalIgnoreCase) &&
                                         jsonObject.TryGetValue("link_id", out command))
                                {
                                    var commandStr = command?.ToString();
                                    if (commandStr != null && string.Equals(commandStr, "click",
                                            StringComparison.OrdinalIgnoreCase))
                                    {
                                        SendEventToFirebase("registration", "action", "registration_begin");
                                        break;
                                    }
                                }
                            }
                        }

                        // The link_id value decides the remaining rules: tap on registration
                        // pages, payment errors, payment selection or success, and register
                        // submits.
                        if (jsonObject.TryGetValue("link_id", out command))
                        {
                            var commandStr = command?.ToString();
                            if (commandStr != null)
                            {
                                if (string.Equals(commandStr, "tap", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (jsonObject.TryGetValue("link_category", out command))
                                    {
                                        var commandVal = command?.ToString();
                                        if (commandVal != null && (string.Equals(commandVal, "one_page_registration",
                                                                       StringComparison.OrdinalIgnoreCase)
                                                                   || string.Equals(commandVal, "registration_page",
                                                                       StringComparison.OrdinalIgnoreCase)) &&
                                            jsonObject.TryGetValue("link_name", out command))
                                        {
                                            var linkName = command?.ToString();
                                            SendEventToFirebase("registration_input", "action", linkName);
                                            break;
                                        }
                                    }
                                }
                                else if (string.Equals(commandStr, "payment", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (jsonObject.TryGetValue("link_category", out command))
                                    {
                                        var commandVal = command?.ToString();
                                        if (commandVal != null &&
                                            string.Equals(commandVal, "error", StringComparison.OrdinalIgnoreCase) &&
                                            jsonObject.TryGetValue("link_name", out command))
                                        {
                                            var linkName = command.ToString();
                                            SendEventToFirebase("payment", "error", linkName);
                                            break;
                                        }
                                    }
                                }
                                else if (string.Equals(commandStr, "Select", StringComparison.OrdinalIgnoreCase) ||
                                         string.Equals(commandStr, "Success", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (jsonObject.TryGetValue("link_category", out command))
                                    {
                                        var commandVal = command?.ToString();
                                        if (commandVal != null &&
                                            string.Equals(commandVal, "Payment", StringComparison.OrdinalIgnoreCase) &&
                                            jsonObject.TryGetValue("link_name", out command))
                                        {
                                            var linkName = command?.ToString();

                                            // "Success" yields payment_success, while "Select"
                                            // yields a plain payment event. Both record the link
                                            // name as the payment type.
                                            if (commandStr.Equals("Success", StringComparison.OrdinalIgnoreCase))
                                            {
                                                SendEventToFirebase("payment_success", "payment_type", linkName);
                                                break;
                                            }
                                            SendEventToFirebase("payment", "payment_type", linkName);
                                            break;
                                        }
                                    }
                                }
                                else if (string.Equals(commandStr, "submit click", StringComparison.OrdinalIgnoreCase) &&
                                         jsonObject.TryGetValue("link_name", out command))
                                {
                                    // A submit click ends processing even when the link name does
                                    // not mention Register, so no generic event is logged for it.
                                    if (command?.ToString()?.Contains("Register", StringComparison.OrdinalIgnoreCase) ==
                                        true)
                                    {
                                        SendEventToFirebase("registration", "action", "registration_complete");
                                    }
                                    break;
                                }
                            }
                        }

                        // Event name precedence is event, then command, then "log_event". All
                        // top-level scalar JSON properties are copied onto the shared bundle after
                        // the session-wide fields, so JSON values replace session values that have
                        // the same key.
                        if (!addSignInEvent)
                        {
                            if (eventValueString.IsNullOrEmpty())
                            {
                                eventValueString = commandString.IsNullOrEmpty() ? "log_event" : commandString;
                            }

                            var customEventBundle = CreateBundleFromJObject(jsonObject);
                            AddAttributesTo(bundle, new Dictionary<object, object>());
                            bundle.PutAll(customEventBundle);

                            _firebaseAnalytics.LogEvent(eventValueString, bundle);
                            processAnalytics = false;
                        }

                        break;
                }
            }
            catch (Exception)
            {
                processAnalytics = false;
            }

            return processAnalytics;
        }
        
        /// <summary>
        /// Runs only when the Exponea configuration is valid. The casts rely on purchaseObject
        /// holding the transaction id as a string and value and shipping as doubles, which the
        /// transaction case guarantees.
        /// </summary>
        private void TrackExponeaPurchaseEvent(Dictionary<object, object> purchaseObject, JToken productToken)
        {
            if (_exponeaTrackingService.IsValidExponeaConfiguration)
            {
                var transactionId = string.Empty;
                double valueTotal = 0;
                double valueShipping = 0;
                double valueQuantity = 0;
                
                if (purchaseObject.ContainsKey("transaction_id"))
                    transactionId = (string)purchaseObject.GetValueOrDefault("transaction_id");
                
                if (purchaseObject.ContainsKey("value"))
                    valueTotal = (double)purchaseObject.GetValueOrDefault("value");

                if (purchaseObject.ContainsKey("shipping"))
                    valueShipping = (double)purchaseObject.GetValueOrDefault("shipping"); 
                
                // Per-item events and the quantity total are produced only when items was
                // attached. Otherwise the purchase is tracked with quantity 0. For example,
                // products with quantities 2 and 1 give 3.
                if (purchaseObject.ContainsKey("items"))
                {
                    var exponeaProducts = _webBridgeHelper.ConvertJTokenToExponeaProducts(productToken);
                    foreach (var exponeaProduct in exponeaProducts)
                    {
                        valueQuantity += exponeaProduct.ProductQuantity;
                        _exponeaTrackingService.TrackPurchaseItemEvent(transactionId, exponeaProduct);
                    }
                }
                
                _exponeaTrackingService.TrackPurchaseEvent(transactionId, valueTotal, valueShipping, valueQuantity);
            }
        }

        /// <summary>
        /// Sums price times quantity using invariant parsing. A product whose price or quantity
        /// does not parse is skipped. For example, price "5" with quantity "x" adds nothing. A null
        /// token throws.
        /// </summary>
        private static double GetTotalValue(JToken productsToken)
        {
            double value = 0;
            foreach (var product in productsToken)
            {
                var priceStr = product.SelectToken("price")?.ToString();
                var quantityStr = product.SelectToken("quantity")?.ToString();
                if (double.TryParse(priceStr, NumberStyles.Any, CultureInfo.InvariantCulture,
                        out double priceNum) &&
                    double.TryParse(quantityStr, NumberStyles.Any, CultureInfo.InvariantCulture,
                        out double qtyNum))
                {
                    value += qtyNum * priceNum;
                }
            }

            return value;
        }

        /// <summary>
        /// Every property is first checked for user properties. Only strings, floats, integers and
        /// booleans are then copied into the bundle, and nested objects, arrays, nulls and dates
        /// are dropped.
        /// </summary>
        private Bundle CreateBundleFromJObject(JObject jObject)
        {
            var bundle = new Bundle();
            var jProperties = jObject.Properties();
            foreach (var c in jProperties)
            {
                string name = c.Name;
                var jToken = c.Value;

                ProcessUserPropertiesIfPresent(name, jToken.ToString());
                switch (jToken.Type)
                {
                    case JTokenType.Object:
                    case JTokenType.Array:
                    case JTokenType.None:
                    case JTokenType.Constructor:
                    case JTokenType.Property:
                    case JTokenType.Comment:
                    case JTokenType.Raw:
                    case JTokenType.Undefined:
                    case JTokenType.Date:
                    case JTokenType.Bytes:
                        continue;
                    case JTokenType.String:
                        bundle.PutString(name, ReduceLongValueIfNeeded((string)jToken));
                        continue;
                    case JTokenType.Float:
                        bundle.PutFloat(name, (float)jToken);
                        continue;
                    case JTokenType.Integer:
                        bundle.PutInt(name, (int)jToken);
                        continue;
                    case JTokenType.Boolean:
                        bundle.PutBoolean(name, (bool)jToken);
                        continue;
                    default:
                        continue;
                }
            }
            return bundle;
        }

        /// <summary>
        /// Copies each product's fields into its own bundle. Known JSON names are renamed to
        /// Firebase item keys, and unmapped names such as price, quantity or position keep their
        /// original names.
        /// </summary>
        private Bundle[] CreateItemsBundle(JToken items)
        {
            var itemList = new List<Bundle>();
            foreach (var item in items)
            {
                var itemBundle = new Bundle();
                foreach (var field in item)
                {
                    var jProperty = field as JProperty;

                    var jPropName = jProperty?.Name;
                    switch (jPropName)
                    {
                        case "id":
                            jPropName = "item_id";
                            break;
                        case "name":
                            jPropName = "item_name";
                            break;
                        case "variant":
                            jPropName = "item_variant";
                            break;
                        case "category":
                            jPropName = "item_category2";
                            break;
                        case "brand":
                            jPropName = "item_brand";
                            break;
                        case "dimension28":
                            jPropName = "item_colour";
                            break;
                        case "dimension23":
                            jPropName = "item_category1";
                            break;
                        case "dimension21":
                            jPropName = "stockStatus";
                            break;
                    }

                    // Price is stored as a double and quantity as a long. Unparsable text gives 0
                    // for either one.
                    if (jPropName == "price")
                    {
                        double.TryParse(jProperty.Value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture,
                            out var priceDouble);
                        itemBundle.PutDouble(jPropName, priceDouble);
                    }
                    else if (jPropName == "quantity")
                    {
                        long.TryParse(jProperty.Value.ToString(), out var qty);
                        itemBundle.PutLong(jPropName, qty);
                    }
                    else
                    {
                        // Every other field is stored as text and split into 90-character pieces,
                        // so a long name gives item_name, item_name_1 and so on. Hyphens in ids
                        // are kept here.
                        var reducedValuesDict = ReduceValueIfRequired(jPropName, jProperty.Value.ToString());
                        foreach (var reducedValue in reducedValuesDict)
                        {
                            itemBundle.PutString(reducedValue.Key, reducedValue.Value);
                        }
                    }
                }

                itemList.Add(itemBundle);
            }

            return itemList.ToArray();
        }

        /// <summary>
        /// Sends the parsed JSON attributes plus split extra parameters under the given name.
        /// Dictionary.Add throws when an extra key, or one of its _n split keys, already exists in
        /// the JSON. If the JSON is rejected, nothing is sent.
        /// </summary>
        public void TrackBridgeEvent(string name, string json, Dictionary<object, object> additionalParams)
        {
            var dictionary = ValidateAnalyticsModel(name, json);
            if (dictionary != null && additionalParams != null)
            {
                foreach (var item in additionalParams)
                {
                    var customEventsList = ReduceValueIfRequired(item.Key.ToString(), item.Value?.ToString() ?? string.Empty);
                    foreach(var customEvent in customEventsList)
                    {
                        dictionary.Add(customEvent.Key, customEvent.Value?.ToString() ?? string.Empty);
                    }
                }
                SendWebEventToFirebase(name, dictionary);
            }
        }

        /// <summary>
        /// Returns null for an empty name or JSON, for JSON that fails to deserialize, and for an
        /// empty object. A literal null document also ends in the catch and returns null.
        /// </summary>
        public Dictionary<object, object> ValidateAnalyticsModel(string name, string json)
        {
            Dictionary<object, object> dictionary;

            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(json))
            {
                try
                {
                    var dictionaryAttributes =
                        JsonConvert.DeserializeObject<Dictionary<object, object>>(json);
                    dictionary = dictionaryAttributes.Count > 0 ? dictionaryAttributes : null;
                }
                catch (Exception)
                {
                    dictionary = null;
                }
            }
            else
            {
                return null;
            }

            return dictionary;
        }
        /// <summary>
        /// Maps known JSON keys to Firebase user properties. The "type" key is applied only for
        /// "credit" or "cash", in any case. A userloggedin event sets logged_in_status to true.
        /// </summary>
        private void ProcessUserPropertiesIfPresent(string key, string value)
        {
            switch (key)
            {
                case "unlimitedCustomer":
                    SetFirebaseUserProperty("unlimited_customer", value.ToString());
                    break;
                case "accountType":
                    SetFirebaseUserProperty("account_type", value.ToString());
                    break;
                case "newCustomer":
                    SetFirebaseUserProperty("new_customer", value.ToString());
                    break;
                case "currencyCode":
                    SetFirebaseUserProperty("currency_code", value.ToString());
                    break;
                case "type":
                    if (value.ToLower() == "credit" || value.ToLower() == "cash")
                    {
                        SetFirebaseUserProperty("account_type", value.ToLower());
                        break;
                    }
                    break;
                case "event":
                    if (value.ToString() == "userloggedin")
                        SetFirebaseUserProperty("logged_in_status", "true");
                    break;
            }
        }

        /// <summary>
        /// Sends the JSON object's attributes unchanged, with no extra parameters.
        /// </summary>
        public void TrackBridgeEvent(string name, string json)
        {
            var dictionary = ValidateAnalyticsModel(name, json);
            if (dictionary != null)
            {
                SendWebEventToFirebase(name, dictionary);
            }
        }

        /// <summary>
        /// Cuts the value to its first 90 characters and then trims spaces. A null or empty value
        /// becomes an empty string, so the result is never null.
        /// </summary>
        private string ReduceLongValueIfNeeded(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length > 90)
                {
                    value = value.Substring(0, 90);
                }
                return value.Trim();
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits a value into at most five pieces under key, key_1 up to key_4, so anything past
        /// 450 characters is dropped. For example, a 200-character value gives pieces of 90, 90 and
        /// 20. Each pass removes every occurrence of the piece just stored, so repeated text is
        /// also removed. Whitespace-only input gives an empty result.
        /// </summary>
        private Dictionary<string, string> ReduceValueIfRequired(string key, string value)
        {
            var resultDictionary = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(value))
            {
                var remainder = value;
                for (int i = 0; i < 5; i ++)
                {
                    if (string.IsNullOrEmpty(remainder))
                    {
                        break;
                    }
                    var reducedValue = ReduceLongValueIfNeeded(remainder);
                    if (string.IsNullOrEmpty(reducedValue))
                    {
                        break;
                    }
                    var dictionaryKey = i == 0 ? key : $"{key}_{i}";
                    resultDictionary.Add(dictionaryKey, reducedValue);
                    remainder = remainder.Replace(reducedValue, "");
                }
            }

            return resultDictionary;
        }

        /// <summary>
        /// Turns a message into an attribute dictionary: strings are split and trimmed, numbers and
        /// booleans are kept typed, nested objects and arrays are stored as JTokens, and nulls are
        /// skipped.
        /// </summary>
        private Dictionary<object, object> CreateDictionaryFromJObject(JObject jObject)
        {
            var dictionary = new Dictionary<object, object>();
            var jProperties = jObject.Properties();
            foreach (var c in jProperties)
            {
                string name = c.Name;
                var jToken = c.Value;
                ProcessUserPropertiesIfPresent(name, jToken.ToString());
                switch (jToken.Type)
                {
                    case JTokenType.Null:
                        continue;
                    case JTokenType.String:
                        var reducedValuesDict1 = ReduceValueIfRequired(name, (string)jToken);
                        foreach (var reducedValue in reducedValuesDict1)
                        {
                            dictionary.Add(reducedValue.Key, reducedValue.Value.Trim());
                        }
                        continue;
                    case JTokenType.Float:
                        dictionary.Add(name, (float)jToken);
                        continue;
                    case JTokenType.Integer:
                        dictionary.Add(name, (int)jToken);
                        continue;
                    case JTokenType.Boolean:
                        dictionary.Add(name, (bool)jToken);
                        continue;
                    case JTokenType.Object:
                    case JTokenType.Array:
                        dictionary.Add(name, jToken);
                        continue;
                    default:
                        continue;
                    
                }
            }
            return dictionary;
        }
        /// <summary>
        /// Screen views are ignored until the start tab bar has finished setting up. Both name and
        /// class name must be non-empty.
        /// </summary>
        public void TrackScreenName(string name, string className, IDictionary<string, string> extraProperties = null)
        {
            if (Xamarin.Essentials.Platform.CurrentActivity is StartTabbedActivity startTabbedActivity &&
                !startTabbedActivity.TabBarInitComplete)
                return;

            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(className))
            {
                var bundle = new Bundle();

                bundle.PutString(_firebaseStrings.ScreenViewName, name);
                // The class name is stored under the screen class key.
                bundle.PutString(_firebaseStrings.ScreenViewClass, className);
                // Session-wide fields are added before the extra properties, so an extra property
                // with the same key replaces them.
                AddAttributesTo(bundle, new Dictionary<object, object>());
                if(extraProperties != null)
                {
                    foreach(var extraItem in extraProperties)
                    {
                        var reduceValuesDict = ReduceValueIfRequired(extraItem.Key, extraItem.Value);
                        foreach(var value in reduceValuesDict)
                        {
                            bundle.PutString(value.Key, value.Value);
                        }
                    }
                }

                FirebaseLogEvent(_firebaseStrings.ScreenViewEvent, bundle);

                // The Facebook page-view event is sent only for the listed screens or names
                // starting with "Web_", and only after the Facebook service is initialised.
                if (IsScreenNameTrackedByFb(name) && _facebookService.IsInitialized)
                {
                    SendFbPageViewedEvent(name);
                }
            }
        }

        private static bool IsScreenNameTrackedByFb(string name)
        {
            return ScreenNamesTrackedByFb.Contains(name) || name.StartsWith("Web_");
        }

        /// <summary>
        /// The screen name is sent as the page_type attribute.
        /// </summary>
        private void SendFbPageViewedEvent(string screenName)
        {
            var eventAttributes = new Dictionary<string, object>
            {
                { "page_type", screenName }
            };
            _facebookService.SendEvent("ViewPage", eventAttributes);
        }


        /// <summary>
        /// Sends an auto_login event with auto_login_status set to "Enable" or "Disable".
        /// </summary>
        public void TrackAutoLoginStatus(bool isEnabled)
        {
            SendEventToFirebase("auto_login", "auto_login_status", isEnabled ? "Enable": "Disable");
        }

        public void PixelSearchTrack(PixelTrackData pixelTrackData)
        {
            _pixelTrackingService.Track(pixelTrackData);
        }

        /// <summary>
        /// Every Firebase send in this class goes through here, except the few overloads that call
        /// _firebaseAnalytics directly.
        /// </summary>
        private void FirebaseLogEvent(string name, Bundle parameters)
        {
            _firebaseAnalytics.LogEvent(name, parameters);
        }
        
        /// <summary>
        /// The tuple's first item is used as the action and the second as the parameter. If either
        /// is null, no event is sent.
        /// </summary>
        public void TrackDeviceOrientation(bool isFirstOrientationDetected = false)
        {
            var orientationData = GetDeviceOrientationAndEvent(isFirstOrientationDetected);
            SendEventToFirebase("orientation", orientationData.Item1, orientationData.Item2);
        }

        /// <summary>
        /// The interface method forwards to the base class implementation.
        /// </summary>
        void IAnalyticsService.TrackOsaEvent(string clickUrl)
        {
            TrackOsaEvent(clickUrl);
        }
        /// <summary>
        /// Only selection and list-view events pass the search position, and only when it is
        /// positive; otherwise 0 is passed.
        /// </summary>
        public void SendEventToFirebase(string eventCategory, string itemListName, AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchItem searchItem, Colourway colourway, IDictionary<object, object> additionalAttributes = null)
        {
            // Nothing is sent for a null search item. A null colourway is looked up from the
            // product summary inside BundleItem. The currency is always the fixed event-level
            // code.
            if (searchItem != null)
            {
                Bundle bundle;
                if (string.Equals(eventCategory, "select_item", StringComparison.OrdinalIgnoreCase) || string.Equals(eventCategory, "view_item_list", StringComparison.OrdinalIgnoreCase))
                {
                    if (colourway?.SearchPosition > 0)
                    {
                        bundle = BundleItem(searchItem, colourway, colourway.SearchPosition, itemListName);
                    }
                    else
                    {
                        bundle = BundleItem(searchItem, colourway, 0, itemListName); 
                    }
                }
                else
                {
                    bundle = BundleItem(searchItem, colourway, 0, itemListName); 
                }

                bundle.PutString(_firebaseStrings.Currency, CurrencyCode);
                AddAttributesTo(bundle, additionalAttributes);
                FirebaseLogEvent(eventCategory, bundle);
            }
        }
    }
}
