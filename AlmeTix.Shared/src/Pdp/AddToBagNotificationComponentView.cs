using AlmeTix.Shared.AddToBagNotification;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The add-to-bag pop-up laid over the whole product page; its buttons run the page's view bag
    /// and checkout commands.
    /// </summary>
    public class AddToBagNotificationComponentView : AddToBagNotificationContainerView
    {
        public AddToBagNotificationComponentView()
        {
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0, 0, 1, 1));
            this.SetBinding(NotificationProperty, nameof(AddToBagNotificationComponentViewModel.Notification));
            this.SetBinding(ViewBagCommandProperty, "Shared.Bag.ViewBagCommand");
            this.SetBinding(CheckoutCommandProperty, "Shared.Bag.CheckoutCommand");
        }
    }
}
