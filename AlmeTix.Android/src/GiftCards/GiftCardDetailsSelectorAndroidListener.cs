/*
 * Relays a gift-card recipient-details popup's results to the callbacks carried by its launch
 * message. Closing is delegated to an action passed in by the code that opened the popup, and a
 * null close action makes closing do nothing.
 */
using System;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;

namespace AlmeTix.Android.GiftCards
{
    public class GiftCardDetailsSelectorAndroidListener : IGiftCardDetailsSelectorListener
    {
        /// <summary>Tag of the popup this listener serves, in the fragment manager.</summary>
        public const string GiftCardDetailsFragmentTag = "GiftCardDetailsFragment";

        private readonly LaunchGiftCardDetailsSelectorMessage _stateInfo;
        private readonly Action _closeAction;

        public GiftCardDetailsSelectorAndroidListener(LaunchGiftCardDetailsSelectorMessage stateInfo, Action closeAction)
        {
            _stateInfo = stateInfo;
            _closeAction = closeAction;
        }

        public void ClosePopup() => _closeAction?.Invoke();

        public void ConfirmDetails(GiftCardRecipientDetails recipientDetails) => _stateInfo.CallbackAction(recipientDetails);

        /// <summary>
        /// This closes the popup after the bag action runs, unlike ConfirmDetails, which only
        /// forwards the details.
        /// </summary>
        public void AddToBag(bool isSideAddToBagClicked)
        {
            _stateInfo.AddToBagAction(isSideAddToBagClicked);

            ClosePopup();
        }
    }
}
