/*
 * Describes one add-to-bag request sent over the TinyMessenger hub in one of several shapes: plain
 * bag items, a personalised session bag, a custom item model, a gift card, an e-voucher or a
 * collect-in-store item. Each constructor fills only the properties for its shape and leaves the
 * rest null or false. A subscriber therefore has to check the flags and which payload is set
 * before it reads one. ForCollectInStore builds collect-in-store requests through the private
 * constructor and then sets the two store properties.
 */
using System.Collections.Generic;
using TinyMessenger;

using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Messages
{
    public class AddToBagMessage : ITinyMessage
    {
        public object Sender { get; }

        public string Department { get; set; }
            
        public string Collection { get; set; }
            
        /// <summary>
        /// Set only by the item-based constructors and ForCollectInStore; the personalised,
        /// custom-item, gift-card and e-voucher constructors leave it null.
        /// </summary>
        public IEnumerable<BagItem> BagItems { get; }

        /// <summary>
        /// Built only by the e-voucher constructor, which also sets IsEvoucher to true; otherwise
        /// it stays null unless assigned afterwards.
        /// </summary>
        public EvoucherBagItem EvoucherBagItem { get; set; }

        public bool IsPersonalisedItem { get; set; }

        public bool IsEvoucher { get; set; }

        public CustomItemModel CustomItemModel { get; set; }

        public SessionBag SessionBag { get; set; }

        public bool OpenShoppingBag { get; }

        public SourceContextType Source { get; }
        
        public AppSavedItem LinkedBagItem { get; }

        public bool IsGiftCard { get; }

        public IDictionary<string,string> AnalyticsAttributes { get; }

        public bool IsSaleEventItem { get; set; }

        public bool IsCollectInStoreItem { get; set; }

        public string CollectInStoreBranchId { get; set; }

        /// <summary>
        /// Wraps a single item in a one-element list. For example, ("123", "45", true) gives one
        /// BagItem with Quantity 1, no linked item and an empty OriginUrl, because a null origin
        /// URL is replaced with string.Empty.
        /// </summary>
        public AddToBagMessage(string itemNumber, string optionNumber, bool openShoppingBag, int quantity = 1,
            string linkedItemNumber = null, string linkedItemOptionNumber = null,
            SourceContextType source = SourceContextType.UnknownSource,
            IDictionary<string,string> analyticsAttributes = null, string originUrl = null)
        {
            BagItems = new List<BagItem>
            {
                new BagItem
                {
                    ItemNumber = itemNumber,
                    OptionNumber = optionNumber,
                    Quantity = quantity,
                    LinkedItemNo = linkedItemNumber,
                    LinkedOptionNo = linkedItemOptionNumber,
                    OriginUrl = originUrl ?? string.Empty
                }
            };
            OpenShoppingBag = openShoppingBag;
            Source = source;            
            AnalyticsAttributes = analyticsAttributes;
        }

        public AddToBagMessage(BagItem bagItem, bool openShoppingBag, SourceContextType source = SourceContextType.UnknownSource,IDictionary<string,string> analyticsAttributes = null)
        {
            BagItems = new List<BagItem>
            {
                bagItem
            };
            OpenShoppingBag = openShoppingBag;
            Source = source;
            AnalyticsAttributes = analyticsAttributes;
        }
            
        /// <summary>
        /// Stores the sequence reference as given, without copying it, and sets no analytics
        /// attributes.
        /// </summary>
        public AddToBagMessage(IEnumerable<BagItem> bagItems, bool openShoppingBag, SourceContextType source = SourceContextType.UnknownSource)
        {
            BagItems = bagItems;
            OpenShoppingBag = openShoppingBag;
            Source = source;
        }

        /// <summary>
        /// The personalised payload travels in SessionBag, and BagItems stays null.
        /// </summary>
        public AddToBagMessage(bool isPersonalisedItem, SessionBag sessionBag, bool openShoppingBag, SourceContextType source = SourceContextType.UnknownSource)
        {
            IsPersonalisedItem = isPersonalisedItem;
            SessionBag = sessionBag;
            OpenShoppingBag = openShoppingBag;
            Source = source;
        }

        public AddToBagMessage(CustomItemModel customItemModel, bool openShoppingBag, SourceContextType source = SourceContextType.UnknownSource)
        {
            CustomItemModel = customItemModel;
            OpenShoppingBag = openShoppingBag;
            Source = source;
        }

        /// <summary>
        /// Builds the EvoucherBagItem from the item, option and recipient details and sets
        /// IsEvoucher; BagItems stays null.
        /// </summary>
        public AddToBagMessage(string itemNumber, string optionNumber, EvoucherRecipientDetails evoucherRecipientDetails, bool openShoppingBag, SourceContextType source = SourceContextType.UnknownSource,
            IDictionary<string, string> analyticsAttributes = null, string originUrl = null)
        {
            IsEvoucher = true;
            EvoucherBagItem = new EvoucherBagItem(itemNumber, optionNumber, evoucherRecipientDetails);
            OpenShoppingBag = openShoppingBag;
            Source = source;
            AnalyticsAttributes = analyticsAttributes;
        }

        /// <summary>
        /// Same payload as the custom-item constructor plus the IsGiftCard flag, which has no
        /// setter and so can be set only here.
        /// </summary>
        public AddToBagMessage(bool isGiftCard, CustomItemModel customItemModel, bool openShoppingBag, SourceContextType source = SourceContextType.UnknownSource)
        {
            IsGiftCard = isGiftCard;
            CustomItemModel = customItemModel;
            OpenShoppingBag = openShoppingBag;
            Source = source;
        }

        /// <summary>
        /// Private, so outside code reaches it only through ForCollectInStore; OpenShoppingBag
        /// stays false.
        /// </summary>
        AddToBagMessage(IEnumerable<BagItem> bagItems, IDictionary<string, string> analyticsAttributes, SourceContextType source = SourceContextType.UnknownSource)
        {
            BagItems = bagItems;
            AnalyticsAttributes = analyticsAttributes;
            Source = source;
        }

        /// <summary>
        /// Sends a single item with an empty, non-null analytics dictionary and the CollectInStore
        /// source. The object initializer then runs after the constructor and marks the item for
        /// collect-in-store at the given branch.
        /// </summary>
        public static AddToBagMessage ForCollectInStore(BagItem bagItem, string branchId) =>
            new AddToBagMessage(new List<BagItem> { bagItem }, new Dictionary<string, string>(), SourceContextType.CollectInStore)
            {
                IsCollectInStoreItem = true,
                CollectInStoreBranchId = branchId
            };
    }
}
