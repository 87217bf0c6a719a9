using TinyMessenger;

namespace TelmeZo.Messages
{
    public class DismissAddedToBagNotificationMessage : ITinyMessage
    {
        /// <summary>
        /// Gets the sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; set; }

        /// <summary>
        /// Signal with no data. Sender can be set later.
        /// </summary>
        public DismissAddedToBagNotificationMessage()
        {
        }
    }
}
