using TinyMessenger;
using AlmeTix.Shared.Models;

namespace TelmeZo.Messages
{
    public class StoreSelectedFromListMessage : ITinyMessage
    {
        /// <summary>
        /// Gets the sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; set; }

        public StoreSummary Store { get; set; }

        /// <summary>
        /// The store is stored exactly as given. Sender can be set later.
        /// </summary>
        public StoreSelectedFromListMessage(StoreSummary store)
        {
            Store = store;
        }
    }
}
