using TinyMessenger;
using AlmeTix.Shared.Messages;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Add notification result message used for displaying different message states from a popover.
    /// </summary>
    public class AddNotificationResultMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; set; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public string Result { get; set; }

        /// <summary>
        /// Gets the original request message.
        /// </summary>
        /// <value>The original request.</value>
        public AddNotificationMessage OrgRequest { get; set; }

        /// <summary>
        /// Pairs a result string with the request it answers, so receivers can match the result to
        /// its popover.
        /// </summary>
        public AddNotificationResultMessage(string result, AddNotificationMessage orgRequest)
        {
            OrgRequest = orgRequest;
            Result = result;
        }
    }
} 
