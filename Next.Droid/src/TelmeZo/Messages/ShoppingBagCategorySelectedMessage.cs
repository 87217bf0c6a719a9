using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Signal with no data. Sender is never set, so it stays null.
    /// </summary>
    public class ShoppingBagCategorySelectedMessage : ITinyMessage
    {
        /// <summary>
        /// Gets the sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; private set; }

        public ShoppingBagCategorySelectedMessage()
        {
            
        }
    }
}
