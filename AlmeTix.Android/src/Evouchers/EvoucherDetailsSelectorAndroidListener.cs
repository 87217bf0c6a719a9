/*
 * Connects the e-voucher recipient-details popup to the message that launched it. Confirming
 * details passes them to the message's callback without closing the popup. Adding to the bag runs
 * the message's add-to-bag action first and then closes the popup through the given close action,
 * if any.
 */
using System;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;

namespace AlmeTix.Android.Evouchers
{
    public class EvoucherDetailsSelectorAndroidListener : IEvoucherDetailsSelectorListener
    {
        /// <summary>Tag of the popup this listener serves, in the fragment manager.</summary>
        public const string EvoucherDetailsSelectorPopup = "EvoucherDetailsSelectorPopup";

        private readonly LaunchEvoucherDetailsSelectorMessage _stateInfo;
        private readonly Action _closeAction;

        public EvoucherDetailsSelectorAndroidListener(LaunchEvoucherDetailsSelectorMessage stateInfo, Action closeAction)
        {
            _stateInfo = stateInfo;
            _closeAction = closeAction;
        }

        public void ClosePopup()
        {
            _closeAction?.Invoke();
        }

        public void ConfirmDetails(EvoucherRecipientDetails recipientDetails)
        {
            _stateInfo.CallbackAction(recipientDetails);
        }

        public void AddToBag(bool isSideAddToBagClicked)
        {
            _stateInfo.AddToBagAction(isSideAddToBagClicked);
            ClosePopup();
        }
    }
}
