using TinyMessenger;

namespace TelmeZo.Messages
{
    public class SBCOptionSelectedMessage : ITinyMessage
    {
        /// <summary>
        /// Gets the sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; private set; }
        /// <summary>
        /// This is a public field, not a property, holding the index of the chosen option.
        /// </summary>
        public int selectedItemIndex;

        public SBCOptionSelectedMessage(int selectedItemIndex)
        {            
            this.selectedItemIndex = selectedItemIndex;
        }
    }
}
