/*
 * Hub message that gives its receiver two callbacks, one taking the chosen CustomColor and one
 * taking a bool for adding to the bag. It also carries the side-button flag and an optional
 * product page context that is null when omitted.
 */
using System;
using TinyMessenger;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;

namespace AlmeTix.Shared.Messages
{
    public class LaunchEvoucherDesignSelectorMessage : ITinyMessage
    {
        public object Sender { get; }
        public IPdpContext PdpContext { get; }
        public Action<CustomColor> CallbackAction { get; }
        public Action<bool> AddToBagAction { get; }
        public bool IsSideAddToBagClicked { get; }
        public LaunchEvoucherDesignSelectorMessage(Action<CustomColor> callbackAction,Action<bool> addToBagAction, bool isSideAddToBagClicked, IPdpContext pdpContext=null)
        {
            PdpContext=pdpContext;
            CallbackAction = callbackAction;
            AddToBagAction = addToBagAction;
            IsSideAddToBagClicked = isSideAddToBagClicked;
        }
    }
}
