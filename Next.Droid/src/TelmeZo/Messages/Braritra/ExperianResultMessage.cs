using TinyMessenger;
using TelmeZo.Models.Braritra;

namespace TelmeZo.Messages.Braritra
{
    /// <summary>
    /// Username and Password are not set by the constructor. The sender assigns them afterwards
    /// when they are needed.
    /// </summary>
    public class ExperianResultMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        public object Sender { get; private set; }

        /// <summary>
        /// Gets or sets the Experian check response.
        /// </summary>
        /// <value>The response.</value>
        public ExperianCheckResponse ExperianResponse { get; set; }

        /// <summary>
        /// Gets or sets the username to pass back to Experian.
        /// </summary>
        /// <value>The username to pass back to Experian.</value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password to pass back to Experian.
        /// </summary>
        /// <value>The password to pass back to Experian.</value>
        public string Password { get; set; }

        public ExperianResultMessage(ExperianCheckResponse response)
        {
            ExperianResponse = response;
        }
    }
}
