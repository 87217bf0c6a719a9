/*
 * Wraps an AddNotificationRequest in a hub message for subscribers; the request is stored as
 * given, with no null check.
 */
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages
{
    public class AddNotificationMessage: ITinyMessage
    {
        public object Sender { get; }

        public AddNotificationRequest NotificationMessage { get; set; }

        public AddNotificationMessage(AddNotificationRequest notificationMessage)
        {
            NotificationMessage = notificationMessage;
        }
    }
}
