/*
 * Hub message carrying a callback that receives the GiftCardDeliveryDetails and a bool callback
 * for adding to the bag. It also carries the side-button flag and an optional product page
 * context, which is null when the caller omits it. All values are fixed at construction.
 */
using System;
using TinyMessenger;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;

namespace AlmeTix.Shared.Messages
{  
        public class LaunchGiftCardDeliveryDetailsSelectorMessage : ITinyMessage
        {
            public object Sender { get; }
            public IPdpContext PdpContext { get; }
            public Action<GiftCardDeliveryDetails> CallbackAction { get; }
            public Action<bool> AddToBagAction { get; }
            public bool IsSideAddToBagClicked { get; }
            public LaunchGiftCardDeliveryDetailsSelectorMessage(Action<GiftCardDeliveryDetails> callbackAction, Action<bool> addToBagAction, bool isSideAddToBagClicked, IPdpContext pdpContext = null)
            {
                PdpContext = pdpContext;
                CallbackAction = callbackAction;
                AddToBagAction = addToBagAction;
                IsSideAddToBagClicked = isSideAddToBagClicked;
            }
        }
}
