/*
 * Carries the shopping bag item view model given to the constructor. Both it and Sender can be
 * replaced afterwards through public setters.
 */
using TinyMessenger;
using AlmeTix.Shared.ViewModels;

namespace TelmeZo.Messages
{
    public class DisplayAddedToBagNotificationMessage : ITinyMessage
    {
        public object Sender { get; set; }
        public ShoppingBagItemViewModel bagItem { get; set; }

        public DisplayAddedToBagNotificationMessage(ShoppingBagItemViewModel bagItem)
        {
            this.bagItem = bagItem;
        }
    }
}
