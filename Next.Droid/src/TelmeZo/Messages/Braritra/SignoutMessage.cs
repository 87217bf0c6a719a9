using TinyMessenger;

namespace TelmeZo.Messages.Braritra
{
    /// <summary>
    /// All three flags default to false. Sender is never set.
    /// </summary>
    public class SignoutMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        public object Sender { get; private set; }

        public bool FromPinReset { get; set; }

        public bool SoftReset { get; set; }

        public bool FromInvalidCredentials { get; set; }
    }
}
