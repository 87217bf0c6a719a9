/*
 * Adapts a delivery-details launch message to the selector listener interface. The popup reports
 * confirmed details through the message's callback, adds to the bag through its bag action, and
 * closes itself through an action supplied by whoever shows it.
 */
using System;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;

namespace AlmeTix.Android.GiftCards
{
    public class GiftCardDeliveryDetailsSelectorAndroidListener : IGiftCardDeliveryDetailsSelectorListener
    {
        /// <summary>Tag of the popup this listener serves, in the fragment manager.</summary>
        public const string GiftCardDeliveryDateSelectorFragmentTag = "GiftCardDeliveryDateSelectorFragment";

        private readonly LaunchGiftCardDeliveryDetailsSelectorMessage _stateInfo;
        private readonly Action _closeAction;

        public GiftCardDeliveryDetailsSelectorAndroidListener(LaunchGiftCardDeliveryDetailsSelectorMessage stateInfo, Action closeAction)
        {
            _stateInfo = stateInfo;
            _closeAction = closeAction;
        }

        public void ClosePopup() => _closeAction?.Invoke();

        public void ConfirmDetails(GiftCardDeliveryDetails deliveryDetails) => _stateInfo.CallbackAction(deliveryDetails);

        /// <summary>
        /// The message's bag action runs first and the popup closes afterwards; confirming details
        /// leaves the popup open.
        /// </summary>
        public void AddToBag(bool isSideAddToBagClicked)
        {
            _stateInfo.AddToBagAction(isSideAddToBagClicked);

            ClosePopup();
        }
    }
}
