using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Keyword search message.
    /// </summary>
    public class KeywordSearchMessage : ITinyMessage
        {
        /// <summary>
        /// Gets the sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; private set; }

        /// <summary>
        /// Signal with no data. Sender stays null.
        /// </summary>
        public KeywordSearchMessage()
            {          
            }
        }
    }
