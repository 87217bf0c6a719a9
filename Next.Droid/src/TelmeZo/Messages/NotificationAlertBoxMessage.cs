using TelmeZo.Enumerations;
using TinyMessenger;
using TelmeZo.Extensions;
using AlmeTix.Shared.Enumerations;

namespace TelmeZo.Messages
{
    /// <summary>
    /// The label and box text are worked out once, in the constructor. Changing NotificationAction
    /// or itemChanged later does not refresh them.
    /// </summary>
    public class NotificationAlertBoxMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; set; }
        public NotificationMessagePosition Position { get; set; }
        public string itemChanged { get; set; }
        public NotificationMessageAction NotificationAction { get; set; }
        public string NotificationActionlabel { get; set; }
        public string NotificationBoxText { get; set; }
        /// <summary>
        /// AlertBox Notification message.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="itemchanged">Itemchanged.</param>
        /// <param name="passedAction">Passed action.</param>
        public NotificationAlertBoxMessage(NotificationMessagePosition position, string itemchanged, NotificationMessageAction passedAction)
        {
            Position = position;
            itemChanged = itemchanged;
            NotificationAction = passedAction;
            // Must come after the three assignments above, because the text is built from them.
            NotificationBoxText = ProductNotificationBoxText();
        }

        /// <summary>
        /// Products the notification box text.
        /// </summary>
        /// <returns>The notification box text.</returns>
        public string ProductNotificationBoxText()
        {
            // For example, AddedToBag with item "Shirt" gives the translated "Your item", then " Shirt
            // ", then the translated rest, then ".".
            string boxtext;

            switch (NotificationAction)
            {
                case NotificationMessageAction.AddedToBag:
                    {
                        NotificationActionlabel = "ADDED TO BAG".Translate();
                        boxtext = "Your item".Translate() + " " + itemChanged + " " + "has been moved to your shopping bag".Translate() + ".";
                    }
                    break;
                case NotificationMessageAction.RemovedFromBag:
                    NotificationActionlabel = "ITEM REMOVED".Translate();
                    boxtext = "Your item".Translate() + " " + itemChanged + " " + "has been removed from your shopping bag".Translate() + ".";
                    break;
                case NotificationMessageAction.AddToSaveForLater:
                    NotificationActionlabel = "SAVED FOR LATER".Translate();
                    boxtext = "Your item".Translate() + " " + itemChanged + " " + "has been Saved for Later".Translate() + ".";
                    break;
                case NotificationMessageAction.RemovedFromSaveForLater:
                    NotificationActionlabel = "ITEM REMOVED".Translate();
                    boxtext = "Your item".Translate() + " " + itemChanged + " " + "has been removed from Saved for Later".Translate() + ".";
                    break;
                // Unknown actions give empty text and leave NotificationActionlabel as it was.
                default:
                    {
                        boxtext = string.Empty;
                    }
                    break;
            }
            return boxtext;
        }
    }
}
