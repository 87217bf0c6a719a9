/*
 * Shares bag state and actions across the product page: add, view and checkout commands,
 * processing and enabled flags, free gift and personalised item details, and the item added from a
 * URL, all with change notifications. The six evoucher and gift card Required flags are the only
 * settable members.
 */
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Enumerations;
using System.ComponentModel;
using System.Windows.Input;

namespace AlmeTix.Shared.Pdp
{
    public interface IBagSharedService : INotifyPropertyChanged
    {
        bool IsAddToBagProcessing { get; }
        bool HasNewFreeGiftItem { get; }
        string FreeGiftTitle { get; }
        MobileShoppingBagItem ActiveMobileShoppingBagItem { get; }
        PersonalisedItem PersonalisedItem { get; }
        CustomisedItemEditType PersonalisedItemType { get; }
        bool ShowPersonalisedItemCustomWebView { get; }
        bool ShowFlowersNotice { get; }
        ICommand AddToBagCommand { get; }
        ICommand ViewBagCommand { get; }
        ICommand CheckoutCommand { get; }
        /// <summary>
        /// Personalised items need a JSON payload, a gateway URL and a CustomItemModel;
        /// collect-in-store items need only a branch id.
        /// </summary>
        void AddPersonalisedItemToBag(string json, string gatewayUrl, CustomItemModel customItemModel);
        void AddCollectInStoreItemToBag(string branchId);
        bool EvoucherOptionIsRequired { get; set; }
        bool EvoucherColorIsRequired { get; set; }
        bool EvoucherRecipientIsRequired { get; set; }
        bool GiftCardOptionIsRequired { get; set; }
        bool GiftCardDeliveryIsRequired { get; set; }
        bool GiftCardRecipientIsRequired { get; set; }

        bool IsAddToBagEnabled { get; }
        bool CheckoutAvailable { get; }
        bool IsPersonalisedAddToBagCancelled { get; }

        bool IsAddItemFromUrlToBagProcessing { get; }
        MobileShoppingBagItem BagItemFromUrl { get; }
        /// <summary>
        /// Detaches the service's own property change subscriptions; nothing else in this interface
        /// does so, so the owner must call it explicitly.
        /// </summary>
        void UnsubscribePropertyChangedEvents();
    }
}
