/*
 * Connects the e-voucher design selector popup to the message that launched it. Confirming a
 * colour hands it to the message's callback and leaves the popup open. Adding to the bag runs the
 * message's add-to-bag action and then closes the popup through the supplied close action.
 */
using System;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;

namespace AlmeTix.Android.Evouchers
{
    public class EvoucherDesignSelectorAndroidListener : IEvoucherDesignSelectorListener
    {
        /// <summary>Tag of the popup this listener serves, in the fragment manager.</summary>
        public const string EvoucherDesignSelectorPopup = "EvoucherDesignSelectorPopup";

        private readonly LaunchEvoucherDesignSelectorMessage _stateInfo;
        private readonly Action _closeAction;

        public EvoucherDesignSelectorAndroidListener(LaunchEvoucherDesignSelectorMessage stateInfo, Action closeAction)
        {
            _stateInfo = stateInfo;
            _closeAction = closeAction;
        }

        public void ClosePopup()
        {
            // With no close action supplied, closing does nothing.
            _closeAction?.Invoke();
        }

        public void ConfirmSelection(CustomColor selectedColor)
        {
            _stateInfo.CallbackAction(selectedColor);
        }

        public void AddToBag(bool isSideAddToBagClicked)
        {
            _stateInfo.AddToBagAction(isSideAddToBagClicked);
            ClosePopup();
        }
    }
}
