/*
 * Hub message carrying a callback that receives the GiftCardRecipientDetails and a bool callback
 * for adding to the bag. It also carries the side-button flag and an optional product page context
 * that defaults to null.
 */
using System;
using TinyMessenger;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;

namespace AlmeTix.Shared.Messages
{
    public class LaunchGiftCardDetailsSelectorMessage : ITinyMessage
    {
        public object Sender { get; }
        public IPdpContext PdpContext { get; }
        public Action<GiftCardRecipientDetails> CallbackAction { get; }
        public Action<bool> AddToBagAction { get; }
        public bool IsSideAddToBagClicked { get; }
        public LaunchGiftCardDetailsSelectorMessage(Action<GiftCardRecipientDetails> callbackAction, Action<bool> addToBagAction, bool isSideAddToBagClicked,IPdpContext pdpContext = null)
        {
            PdpContext = pdpContext;
            CallbackAction = callbackAction;
            AddToBagAction = addToBagAction;
            IsSideAddToBagClicked = isSideAddToBagClicked;
        }
    }
}
